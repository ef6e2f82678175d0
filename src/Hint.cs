/*
 * Shows a short tinted hint. Its text is typed out one character at a time with a typing sound,
 * held for 4 seconds, and then hidden. The hint is a scene-wide singleton, and it exposes whether
 * typing is still in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Hint : MonoBehaviour
{
    public static Hint current;

    public AudioSource typeSound;

    public Text hintText;
    public Image hintImage;
    public Shadow hintShadow;

    float typeTime = 0.05f;
    public bool isHintTyping = false;

    void Awake()
    {
        current = this;
    }

    public void UpdateHint(string key, bool ifShowSeparator, Color color)
    {
        // A new hint cancels any hint that is still typing or waiting, so only the latest one runs
        // through to hiding the panel.
        StopAllCoroutines();
        hintImage.gameObject.SetActive(true);
        hintText.color = color;
        hintImage.color = color;
        hintShadow.effectColor = color;
        string separator = string.Empty;
        if (ifShowSeparator)
        {
            // When requested, "--" wraps the text on both sides while it types, for example
            // "--Hi--".
            separator = "--";
        }
        string targetText = Drama.current.GetGameText(key);
        StartCoroutine(TypeHint(targetText,separator));
    }

    IEnumerator TypeHint(string text, string separator)
    {
        isHintTyping = true;
        string _text = string.Empty;
        for (int i = 0; i < text.Length; i += 1)
        {
            _text += text[i];
            hintText.text = separator + _text + separator;
            // The sound is only restarted once the previous clip has finished, so fast typing does
            // not retrigger it on every character.
            if (!typeSound.isPlaying)
            {
                typeSound.Play();
            }
            yield return new WaitForSeconds(typeTime);
        }

        yield return new WaitForSeconds(4f);
        hintImage.gameObject.SetActive(false);
        // The flag stays true through the 4 second hold and is cleared only when the panel hides.
        isHintTyping = false;
    }
}
