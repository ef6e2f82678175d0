/*
 * Counts clicks on a light. From the third click on, each click replays the broken animation from
 * its start and turns on the linked cover drag handler, which stays inactive until then.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LightClick : EventTrigger
{
    int count = 0;
    public Animator anima;
    public EventTrigger coverDrag;

    public override void OnPointerClick(PointerEventData data)
    {
        count += 1;
        if (count >= 3)
        {
            anima.Play("LightBroken",0,0f);
            coverDrag.enabled = true;
        }
    }
}
