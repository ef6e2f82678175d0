/*
 * Lets a cover be dragged with the mouse while keeping the point where it was grabbed. On release,
 * the cover is hidden if it was dropped far enough into a corner. Otherwise it slides back to its
 * starting spot a fixed step each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class CoverDrag : EventTrigger
{
    Vector2 deltaPos = Vector2.zero;
    Vector3 originalPos = Vector3.zero;
    IEnumerator restore;

    void Start()
    {
        originalPos = transform.position;
    }

    public override void OnBeginDrag(PointerEventData data)
    {
        // The offset between the object and the cursor is kept as a Vector2, so the grab point
        // stays under the cursor during the drag.
        deltaPos = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public override void OnDrag(PointerEventData data)
    {
        // The Vector2 sum is written back into a Vector3, so the z coordinate becomes 0 while
        // dragging.
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) + deltaPos;
    }

    public override void OnEndDrag(PointerEventData data)
    {
        // Both axes must be at least 1.5 from the origin, so only the four corner regions count.
        // For example, (2, 1) slides back, while (-2, 1.6) hides the cover.
        if (Mathf.Abs(transform.position.x) >= 1.5f & Mathf.Abs(transform.position.y) >= 1.5f)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Stops the earlier Restore that may still be running.
            if (restore != null) StopCoroutine(restore);
            StartCoroutine(restore = Restore());
        }
    }

    IEnumerator Restore()
    {
        while (transform.position != originalPos)
        {
            // Moves at most 0.4 world units per frame, so a cover 2 units away returns in 5
            // frames.
            transform.position = Vector3.MoveTowards(transform.position, originalPos, 0.4f);
            yield return 1;
        }
    }
}
