/*
 * Tracks every spawned error dialog in a static list, along with a click count shared by all of
 * them. The first 10 clicks in total only move the clicked dialog elsewhere. After that, each
 * click hides one dialog. When none are left visible, all of them are destroyed and pin input
 * comes back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ErrorDialog : MonoBehaviour
{
    static List<ErrorDialog> allErrors = new List<ErrorDialog>();
    static int clickedCount = 0;
    public Text buttonText;

    void Start()
    {
        allErrors.Add(this);

        Dialogs.current.PlayShowAudio();
    }

    public void OnButtonClicked()
    {
        clickedCount += 1;

        Dialogs.current.PlayClickAudio();
        // The counter is static, so these 10 relocations are shared by every dialog in the burst.
        if (clickedCount <= 10)
        {
            transform.position = new Vector2(Random.Range(6f, -6f), Random.Range(3f, -3f));
            return;
        }

        gameObject.SetActive(false);
        foreach (ErrorDialog er in allErrors)
        {
            // Cleanup waits until the last visible dialog has been closed.
            if (er.gameObject.activeInHierarchy) return;
        }
        // Resetting the count lets the next burst start again with 10 relocations.
        clickedCount = 0;

        foreach (ErrorDialog er in allErrors)
        {
            Destroy(er.gameObject);
        }
        allErrors.Clear();

        Pin.interactable = true;
    }
}
