/*
 * Runs a two-option language picker. Up or down keys toggle between English and Chinese and write
 * the choice straight into Drama's language. Space or Return opens the menu and removes the
 * picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSetting : MonoBehaviour
{
    /// <summary>
    /// Index 0 is English and index 1 is Chinese, matching the order of bgs and texts.
    /// </summary>
    string[] langs = new string[2] { "en","cn"};
    int curIndex = 0;

    public GameObject[] bgs = new GameObject[2];
    public Text[] texts = new Text[2];

    void Start()
    {
        if (Drama.current.language == "en")
        {
            // Change flips the index before applying it, so Start stores the opposite index. For
            // "en" this gives 1, and Change turns it into 0, which is "en".
            curIndex = 1;
        }
        else if (Drama.current.language == "cn")
        {
            curIndex = 0;
        }
        Change();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            Confirm();
        }

        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            Change();
        }
    }

    void Change()
    {
        curIndex = 1 - curIndex;
        bgs[curIndex].SetActive(true);
        bgs[1 - curIndex].SetActive(false);
        texts[curIndex].color = Fork.highlightColor;
        texts[curIndex].GetComponent<Shadow>().effectColor = Fork.highlightColor;
        texts[1 - curIndex].color = Color.white;
        texts[1 - curIndex].GetComponent<Shadow>().effectColor = Color.white;

        // The language is written on every toggle, not only on confirm.
        Drama.current.language = langs[curIndex];
    }

    void Confirm()
    {
        Stage.current.ShowMenu();
        // Destroying the picker ends its Update, so later key presses no longer toggle the
        // language.
        Destroy(gameObject);
    }
}
