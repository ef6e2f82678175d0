/*
 * Acts as a one-time power switch. Clicking it shows the off sprite, stops both animations, plays
 * a sound and ends puzzle 1. It then disables itself so the event system no longer sends it
 * clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SwitchClick : EventTrigger
{
    public Sprite off;
    public Animator eCGAnima;
    public Animator boxAnima;

    public override void OnPointerClick(PointerEventData data)
    {
        GetComponent<Image>().sprite = off;
        // Both animators read "ifStop", so the heartbeat and the box animations stop together.
        eCGAnima.SetBool("ifStop",true);
        boxAnima.SetBool("ifStop",true);
        GetComponent<AudioSource>().Play();
        Puzzle.current.EndPuzzle("1");

        enabled = false;
    }
}
