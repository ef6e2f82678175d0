/*
 * Plays an ending. StartEnd keeps the ending id, hides the mirror and, after two seconds, starts
 * the title music with a fade and enables the credits animator. BackToMenu later turns the kept id
 * into a saved flag and shows the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class End : MonoBehaviour
{
    public static End current;
    public Animator anima;
    public GameObject puzzle2End;
    private string curEndId;

    private void Awake()
    {
        current = this;
    }

    public void StartEnd(string id)
    {
        curEndId = id;
        StartCoroutine(ShowCredits());
    }

    private IEnumerator ShowCredits()
    {
        Stage.current.HideMirror();
        yield return new WaitForSeconds(2f);
        EAudio.current.PlayBGM("MainTitle", true);
        anima.enabled = true;
    }

    public void BackToMenu()
    {
        switch (curEndId)
        {
            case "0":
                Log.AddLog("isNewGame", "true");
                break;
            case "1":
                Log.AddLog("isPuzzleEnd", "true");
                break;
        }

        Stage.current.ShowMenu();
    }

    public void ShowPuzzle2End()
    {
        puzzle2End.SetActive(true);
    }
}
