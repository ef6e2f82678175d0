/*
 * Starts and ends the three puzzles by id, and the log records which ones are solved. A solved
 * puzzle is skipped, and Drama goes straight back to reading lines. Setup hides the cursor and
 * enables the puzzle's objects. Ending records the puzzle as solved, turns off puzzle input, and
 * then runs that puzzle's outro. Puzzle 0 quits the application, puzzle 1 plays a timed sequence,
 * and puzzle 2 hands off to the ending.
 */
using System.Collections;
using UnityEngine;

public class Puzzle : MonoBehaviour
{
    public static Puzzle current = null;
    public GameObject mouse;
    public GameObject ripple;
    public Fish fish;
    public GameObject distributionBox;
    public CameraMove cMove;

    [HideInInspector]
    public Font defaultFont;

    /// <summary>
    /// This static flag is read by the camera mover and the ripple to decide whether they accept
    /// input.
    /// </summary>
    public static bool interactable;

    void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Called when Drama Reads ready.
    /// </summary>
    /// <param name="id">Puzzle id.</param>
    public void StartPuzzle(string id)
    {
        // Any logged value other than "false" counts as solved.
        if (Log.GetLog("puzzle_" + id, "false") != "false")
        {
            Drama.current.state = State.lines;
            Drama.current.SortActs();
            return;
        }

        // The cursor is hidden even for an id that matches no case.
        Cursor.visible = false;
        switch (id)
        {
            case "0":
                Puzzle0();
                break;

            case "1":
                Puzzle1();
                break;

            case "2":
                Puzzle2();
                break;
        }
    }

    /// <summary>
    /// Called when Drama Reads ready.
    /// </summary>
    /// <param name="id">Puzzle id.</param>
    public void EndPuzzle(string id)
    {
        // The solved flag is logged before the outro, so a later StartPuzzle with the same id
        // skips it.
        Log.AddLog("puzzle_" + id, "true");
        interactable = false;
        switch (id)
        {
            case "0":
                EndPuzzle0();
                break;

            case "1":
                StartCoroutine(EndPuzzle1());
                break;

            case "2":
                EndPuzzle2();
                break;
        }
    }

    // === Puzzle 0 ===
    void Puzzle0()
    {
        mouse.SetActive(true);

        SEffect.current.Play("Error",false);
        Lines.current.Clear();
        Dialogs.current.ShowErrorDialog("0");

        // The outer loop runs twice over 28 fish, giving 56 in total. Indexes 0 to 13 take the
        // Chinese words in bold with the Chinese font, and 14 to 27 take the English words, so
        // each word appears twice in each language.
        for (int j = 0; j < 2; j += 1)
        {
            for (int i = 0; i < 28; i += 1)
            {
                Fish fish = Instantiate(this.fish);
                fish.transform.SetParent(transform, false);

                if (i <= 13)
                {
                    fish.text.text = Fish.words[0, i];
                    fish.text.fontStyle = FontStyle.Bold;
                    fish.text.font = FontHandle.current.cnFont;
                }
                else
                {
                    fish.text.text = Fish.words[1, i - 14];
                }
            }
        }
        Instantiate(ripple).transform.SetParent(transform, false);
    }
    void EndPuzzle0()
    {
        // Finishing puzzle 0 quits the application.
        Application.Quit();
    }

    // === Puzzle 1 ===
    void Puzzle1()
    {
        mouse.SetActive(true);

        SEffect.current.Play("Error",false);
        Lines.current.Clear();
        Dialogs.current.ShowErrorDialog("1");

        GameObject dBox = Instantiate(distributionBox);
        dBox.transform.SetParent(transform, false);
        dBox.SetActive(true);
    }
    IEnumerator EndPuzzle1()
    {
        yield return new WaitForSeconds(2f);

        // From the switch click, the sequence is 2 seconds to the hint, 5 seconds to the sound, 2
        // seconds to clearing the scene, and 4 seconds to the mirror, about 13 seconds in all.
        Hint.current.UpdateHint("puzzle1_0", true, Memory.escapeColor);

        yield return new WaitForSeconds(5f);
        SEffect.current.Play("CloseHeart",true);

        yield return new WaitForSeconds(2f);
        mouse.SetActive(false);
        for (int i = 0; i < transform.childCount; i+=1 )
        {
            // Destroy takes effect at the end of the frame, so childCount does not change while
            // this loop runs.
            Destroy(transform.GetChild(i).gameObject);
        }

        yield return new WaitForSeconds(4f);
        Stage.current.ShowMirror(true);
        // Drama resumes reading lines only after the mirror is shown.
        Drama.current.state = State.lines;
    }

    // === Puzzle 2 ===
    void Puzzle2()
    {
        mouse.SetActive(true);
        Pin.interactable = true;
        cMove.enabled = true;
    }
    void EndPuzzle2()
    {
        mouse.SetActive(false);
        // Logging isNewGame as "true" and isPuzzleEnd as "false" is done before the ending is
        // shown.
        Log.AddLog("isNewGame", "true");
        Log.AddLog("isPuzzleEnd", "false");
        End.current.ShowPuzzle2End();
    }
}
