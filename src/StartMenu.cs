/*
 * Start or continue screen. On enable it shows its children, labels the button "start" or
 * "continue" from the new-game flag, and sets the font size from game text. It then begins polling
 * for input. After a one-second delay, Space or Return hides the children and waits a second. It
 * then starts puzzle "2" if the puzzle is finished, or starts the drama otherwise, and then stops
 * all music. R clears the saved log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public Text start;

    void OnEnable()
    {
        SetAllChildrenActive(true);
        if (Log.GetLog("isNewGame", "true") == "true")
        {
            start.text = Drama.current.GetGameText("start");
        }
        else
        {
            start.text = Drama.current.GetGameText("continue");
        }
        // int.Parse throws if the text for "fontSize" is not a whole number.
        start.fontSize = int.Parse(Drama.current.GetGameText("fontSize"));
        StartCoroutine(InputHandle());
    }

    IEnumerator InputHandle()
    {
        // Keys pressed in the first second after the menu opens are ignored.
        yield return new WaitForSeconds(1f);
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
            {
                if(Log.GetLog("isPuzzleEnd", "false") == "true")
                {
                    SetAllChildrenActive(false);
                    yield return new WaitForSeconds(1f);
                    Puzzle.current.StartPuzzle("2");
                    // Turning the object off stops this coroutine at its next yield, so the music
                    // stop below still runs first.
                    gameObject.SetActive(false);
                }
                else
                {
                    if (Log.GetLog("isNewGame", "true") == "true")
                    {
                        // Starting a new game wipes every stored entry before it marks the game as
                        // no longer new.
                        Log.Clear();
                        Log.AddLog("isNewGame", "false");
                    }
                    SetAllChildrenActive(false);
                    yield return new WaitForSeconds(1f);
                    Drama.current.StartDrama();
                    gameObject.SetActive(false);
                }
                EAudio.current.PlayBGM("STOPALL",false);
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                // The label keeps its current text until the next OnEnable reads the cleared log.
                Log.Clear();
                Hint.current.UpdateHint("reset", false, Color.white);
            }
            yield return 1;
        }
    }

    void SetAllChildrenActive(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }    
}
