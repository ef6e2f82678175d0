/*
 * Runs a two-way choice using static state across the Fork instances in choices, which must hold
 * at least two entries. Change flips the highlight and records the chosen destination. Confirm
 * sends Drama to that destination, optionally logs the choice's value, and then resets. Each
 * instance only handles its own coloring.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fork : MonoBehaviour
{
    public string destinationId;
    public string logValue;
    public UnityEngine.UI.Text uiText;
    public GameObject bg;

    //=== Static ===
    public static int curIndex = 1;
    public static string curDestinationId = "0_0";
    public static string targetLog = null;
    public static Color highlightColor = new Color(95f / 255f,205f / 255f,228f / 255f);
    public static List<Fork> choices = new List<Fork>();

    public static void Change()
    {
        // Because curIndex starts at 1, the first Change selects choice 0.
        curIndex = 1 - curIndex;
        choices[curIndex].SetColor(highlightColor);
        choices[1 - curIndex].SetColor(Color.white);
        curDestinationId = choices[curIndex].destinationId;
    }

    public static void Reset()
    {
        curDestinationId = "0_0";
        curIndex = 1;
        targetLog = null;

        choices[0].SetColor(Color.white);
        choices[1].SetColor(Color.white);
    }

    public static void Confirm()
    {
        // After Reset, curDestinationId is "0_0", so Confirm does nothing until a Change has
        // picked a choice, unless that choice's destination is itself "0_0".
        if (curDestinationId == choices[curIndex].destinationId)
        {
            Drama.current.GoBackstage(curDestinationId,true,true);
            if (targetLog != null)
            {
                Log.AddLog(targetLog,choices[curIndex].logValue);
            }
            Reset();
        }
    }

    void SetColor(Color c)
    {
        GetComponent<Shadow>().effectColor = c;
        uiText.color = c;
        // The background is shown only for the highlight color, so just the selected choice gets
        // one.
        bg.SetActive(c == highlightColor);
    }
}
