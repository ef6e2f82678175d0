/*
 * Owns the modal dialogs as a scene-wide singleton. Opening either dialog first turns off puzzle
 * and pin input. The confirm dialog is built once with localized button labels. The error dialogs
 * are spawned as a timed burst, and shared show and click sounds are played for them.
 */
using System.Collections;
using UnityEngine;

public class Dialogs : MonoBehaviour
{
    public static Dialogs current = null;
    public ErrorDialog errorDialog;
    public SureDialog sureDialog;
    public AudioSource showAudio;
    public AudioSource clickAudio;
    public AudioClip[] click = new AudioClip[4];

    void Awake()
    {
        // The last Dialogs to wake becomes the instance that ErrorDialog and Menu reach through
        // current.
        current = this;
    }


    public void ShowSureDialog()
    {
        Puzzle.interactable = false;
        Pin.interactable = false;
        SureDialog _sureDialog = Instantiate(sureDialog);
        // Passing false keeps the prefab's local layout when it is parented under this canvas
        // object.
        _sureDialog.transform.SetParent(transform,false);

        _sureDialog.buttonText0.text = Drama.current.GetGameText("sure0");
        _sureDialog.buttonText1.text = Drama.current.GetGameText("sure1");
        _sureDialog.buttonText0.font = Puzzle.current.defaultFont;
        _sureDialog.buttonText1.font = Puzzle.current.defaultFont;

        _sureDialog.gameObject.SetActive(true);
    }
    
    public void ShowErrorDialog(string puzzleId)
    {
        Puzzle.interactable = false;
        Pin.interactable = false;
        StartCoroutine(SpawnErrorDialog(puzzleId));
    }
    IEnumerator SpawnErrorDialog(string puzzleId)
    {
        // The bounds 0 to 14 inclusive give 15 dialogs, one every 0.1 seconds, so the burst takes
        // about 1.5 seconds.
        for (int i = 0; i <= 14; i += 1)
        {
            ErrorDialog _errorDialog = Instantiate(errorDialog);
            _errorDialog.transform.SetParent(transform, false);
            // Each dialog is dropped at a random point roughly within ±6 by ±3 world units of the
            // origin.
            _errorDialog.transform.position = new Vector2(Random.Range(6f, -6f), Random.Range(3f, -3f));

            // The text key is built from the puzzle id, so puzzle "1" reads "error1".
            _errorDialog.buttonText.text = Drama.current.GetGameText("error" + puzzleId);
            _errorDialog.buttonText.font = Puzzle.current.defaultFont;
            _errorDialog.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void PlayShowAudio()
    {
        showAudio.Play();
    }

    public void PlayClickAudio()
    {
        // The integer Range excludes its upper bound, so this picks clips 0 to 3. The array needs
        // four entries.
        clickAudio.clip = click[Random.Range(0, 4)];
        clickAudio.Play();
    }
}
