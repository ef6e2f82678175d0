/*
 * Types dialogue lines one character at a time, with a typing sound, into a shared text element.
 * Special characters in the text control pacing. A marker is appended when typing ends, and the
 * flag reports that typing has finished. SkipType speeds up only the line that is currently
 * typing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lines : MonoBehaviour
{
    public static Lines current;
    public AudioSource typeSound;
    public Text linesText;

    float typeTime = 0.05f;
    public bool isLinesTyping = false;

    void Awake()
    {
        current = this;
    }

    void OnEnable()
    {
        Clear();
    }

    public void Clear()
    {
        linesText.text = string.Empty;
    }

    public void UpdateLines(string text)
    {
        linesText.text = string.Empty;
        StartCoroutine(TypeLines(text));
    }

    public void SkipType()
    {
        typeTime = 0.01f;
    }

    IEnumerator TypeLines(string text)
    {
        isLinesTyping = true;
        for (int i = 0; i < text.Length; i += 1)
        {
            switch (text[i])
            {
                case '$':
                    // '$' is never printed and adds a 0.3 second pause.
                    yield return new WaitForSeconds(0.3f);
                    break;

                case '#':
                    // '#' is never printed and toggles between slow typing at 0.3 seconds per
                    // character and normal typing at 0.05.
                    if (typeTime == 0.3f)
                    {
                        typeTime = 0.05f;
                    }
                    else
                    {
                        typeTime = 0.3f;
                    }
                    break;

                case ' ':
                    linesText.text += text[i];
                    // Spaces are printed silently and wait only one frame.
                    yield return 1;
                    break;

                default:

                    linesText.text += text[i];

                    if (!typeSound.isPlaying)
                    {
                        typeSound.Play();
                    }
                    yield return new WaitForSeconds(typeTime);
                    break;

            }
        }
        linesText.text += "▼";
        // Restoring the normal speed undoes any SkipType or '#' change, so the next line starts at
        // 0.05 seconds per character.
        typeTime = 0.05f;
        isLinesTyping = false;
    }
}
