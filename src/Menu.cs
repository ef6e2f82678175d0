/*
 * Handles a context menu. Index 0 sends the fish to the center, and index 1 opens the confirm
 * dialog. Any cell with the clicked index is then disabled for good, and the menu hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour
{
    public List<MenuCell> cells = new List<MenuCell>();

    public void OnMenuClicked(int index)
    {
        switch (index)
        {
            case 0:
                Fish.Clear();
                break;

            case 1:
                Dialogs.current.ShowSureDialog();
                break;
        }

        foreach (MenuCell cell in cells)
        {
            if (cell.index == index)
            {
                // Each option can be used only once, because inactive cells ignore all pointer
                // events.
                cell.active = false;
            }
        }

        gameObject.SetActive(false);
    }
}
