/*
 * Scene controller that other code reaches through Stage.current, which Awake sets before any
 * Start runs. On start it hides the cursor, plays the title music and blacks out the screen. It
 * then shows a copy of the language setting for a new game, or the menu otherwise. ShowMirror
 * blacks out, turns the mirror on, can clear the lines, and then fades the black overlay away over
 * three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage : MonoBehaviour {

    public static Stage current;

    public GameObject mirror;
    public GameObject forkBox;
    public GameObject langSetting;
    public GameObject menu;
    public Fork choice0;
    public Fork choice1;
    public Image dark;

    void Awake() {
        current = this;
    }

    void Start () {
        GameStart();
    }

    public void GameStart()
    {
        Cursor.visible = false;
        EAudio.current.PlayBGM("MainTitle", true);
        HideMirror();
        // When no value is stored, the default "true" makes a first run count as a new game.
        if (Log.GetLog("isNewGame", "true") == "true")
        {
            GameObject go = Instantiate(langSetting);
            // Passing false keeps the copy's own local layout under this object.
            go.transform.SetParent(transform,false);
            go.SetActive(true);
        }
        else
        {
            ShowMenu();
        }
    }

    public void EnableFork() {
        // Each call appends both choices to the shared list.
        Fork.choices.Add(choice0);
        Fork.choices.Add(choice1);
    }

    public void ShowMenu()
    {
        ShowMirror();
        menu.SetActive(true);
    }

    public void ShowLines() {
        forkBox.SetActive(false);
    }

    public void ShowFork()
    {
        Lines.current.Clear();
        forkBox.SetActive(true);
    }

    public void HideMirror()
    {
        // Turning the image off and on after setting full black drops any fade still running, and
        // the alpha that an earlier fade left at 0 goes back to 1, so the screen goes black at once.
        dark.color = new Color(0f,0f,0f,1f);
        dark.CrossFadeAlpha(1f, 0f, true);
        dark.gameObject.SetActive(false);
        dark.gameObject.SetActive(true);
    }

    public void ShowMirror(bool ifHideLines = true)
    {
        HideMirror();
        if (!mirror.activeInHierarchy) mirror.SetActive(true);
        if (ifHideLines) Lines.current.Clear();
        // The fade ignores time scale, so it still runs while the game is paused.
        dark.CrossFadeAlpha(0f, 3f,true);
    }
}
