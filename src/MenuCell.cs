/*
 * Implements one menu entry that forwards clicks to its Menu and fades a blue hover highlight in
 * and out. A used cell is turned off and ignores all pointer events. It is also drawn grey each
 * time the menu is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuCell : EventTrigger
{
    static Color highLight = new Color(0f, 44f / 255f, 1f);
    public Text text;
    public int index;
    public Menu menu;
    public bool active = true;

    public override void OnPointerClick(PointerEventData data)
    {
        if (!active) return;
        menu.OnMenuClicked(index);
    }

    public override void OnPointerEnter(PointerEventData data)
    {
        if (!active) return;
        // The fade takes 0.2 seconds, and the text turns white so it stays readable on the blue.
        GetComponent<Image>().CrossFadeColor(highLight, 0.2f, false, false);
        text.color = Color.white;
    }

    public override void OnPointerExit(PointerEventData data)
    {
        if (!active) return;
        GetComponent<Image>().CrossFadeColor(Color.white, 0.2f, false, false);
        text.color = Color.black;
    }

    void OnEnable()
    {
        if (!active)
        {
            // OnEnable runs each time the menu is shown again, so a cell used earlier appears grey
            // from then on.
            GetComponent<Image>().color = Color.grey;
            text.color = Color.black;
        }
        else
        {
            GetComponent<Image>().color = Color.white;
            text.color = Color.black;
        }
    }
}
