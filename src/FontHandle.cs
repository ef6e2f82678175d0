/*
 * Applies fonts to the shared text elements according to Drama's current language. Each element is
 * reached through the other scene singletons. The lines font size is then always read from the
 * "fontSize" game text.
 */
using UnityEngine;
using UnityEngine.UI;
public class FontHandle : MonoBehaviour
{
    public static FontHandle current;
    public Font enFont0;
    public Font enFont1;
    public Font cnFont;
    public Text menu;
    public Text[] forks = new Text[2];

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        // Running in Start lets the Awake methods of Drama, Puzzle, Lines and Hint set their
        // current instances first.
        UpdateFont();
    }

    public void UpdateFont()
    {
        if (Drama.current.language == "cn")
        {
            Puzzle.current.defaultFont = cnFont;
            Lines.current.linesText.font = cnFont;
            Hint.current.hintText.font = cnFont;
            forks[0].font = cnFont;
            forks[1].font = cnFont;

            menu.font = cnFont;
        }
        else if (Drama.current.language == "en")
        {
            // In English, dialogs use a different font from the lines, hint, forks and menu.
            Puzzle.current.defaultFont = enFont1;
            Lines.current.linesText.font = enFont0;
            Hint.current.hintText.font = enFont0;
            forks[0].font = enFont0;
            forks[1].font = enFont0;

            menu.font = enFont0;
        }

        // This runs for every language, including ones with no font branch. int.Parse throws if
        // the text is not an integer.
        Lines.current.linesText.fontSize = int.Parse(Drama.current.GetGameText("fontSize"));
    }
}
