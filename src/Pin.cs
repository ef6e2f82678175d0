/*
 * Clickable pins that each take four clicks to remove, all kept in one shared static list. The
 * second click swaps in the second sprite, and the fourth hides the pin. When no listed pin is
 * still active, the mirror becomes draggable. The static interactable setter switches every listed
 * button together. ReactiveAll shows them all again, and OnEnable then resets each one's sprite
 * and turns its button off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Pin : MonoBehaviour
{
    /// <summary>
    /// Pins add themselves in Start, so a pin whose Start has not run yet is not in this list.
    /// </summary>
    public static List<Pin> allPins = new List<Pin>();

    private int divideCount;
    public Sprite[] pinSprites = new Sprite[2];
    static bool _interactable = false;
    public static bool interactable {
        set { 
            for(int i=0;i < allPins.Count;i++) {
                allPins[i].GetComponent<Button>().interactable = value;
            }
            _interactable = value;
        }
        get { return _interactable; }
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(Divide);
        allPins.Add(this);
    }

    void OnEnable()
    {
        GetComponent<Image>().sprite = pinSprites[0];
        GetComponent<Button>().interactable = false;
    }

    public void Divide()
    {
        divideCount++;
        if (divideCount >= 2) GetComponent<Image>().sprite = pinSprites[1];
        if (divideCount >= 4)
        {
            divideCount = 0;
            gameObject.SetActive(false);
            // If any pin is still active, the mirror stays locked until the last one goes.
            for (int i = 0; i < allPins.Count; i++) {
                if (allPins[i].gameObject.activeInHierarchy) return;
            }
            MirrorDrag.dragable = true;
        }
    }

    public static void ReactiveAll() {
        for(int i=0; i < allPins.Count; i++) {
            allPins[i].gameObject.SetActive(true);
        }
    }
}
