/*
 * Lets the player drag a mirror with the mouse, but only after every pin is gone. Three linked
 * shadow and reflection transforms follow it at 1/1.15 of its position. Enabling it puts it back
 * at the origin, shows all pins again and locks dragging, and Pin.Divide unlocks it later. If it
 * is dropped with both |x| and |y| at least 4, the puzzle becomes interactable and the mirror
 * hides itself. Otherwise a coroutine slides it back to the origin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;//需导入包

public class MirrorDrag : EventTrigger {

    Vector2 deltaPos = Vector2.zero;//初始值
    public Transform dark;
    public Transform reflectionInner;
    public Transform reflectionOuter;
    public static bool dragable = false;
    IEnumerator restore;

    void OnEnable() {
        this.transform.position = Vector3.zero;
        ShadowMove();
        Pin.ReactiveAll();
        dragable = false;
    }

    public override void OnBeginDrag(PointerEventData data)//开始拖动时的，传送的消息
    {
        // The offset between the object and the pointer is saved so the grab point stays under the
        // cursor. This runs even while dragging is locked.
        deltaPos = (Vector2)transform.position - (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);//鼠标位置转世界坐标系
    }

    public override void OnDrag(PointerEventData data)
    {
        if (!dragable) return;
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) + deltaPos;//通过鼠标确定拖动位置
        ShadowMove();
    }

    public override void OnEndDrag(PointerEventData data)//结束拖动时的，传送的消息
    {
        // Both axes must reach 4, so only the corners count: (5, 4.2) passes, but (5, 1) slides
        // back.
        if (Mathf.Abs(this.transform.position.x) >= 4 && Mathf.Abs(this.transform.position.y) >= 4)
        {
            Puzzle.interactable = true;
            this.gameObject.SetActive(false);
        }
        else
        {
            // Any earlier restore is stopped first so that two coroutines never pull the mirror at
            // once.
            if (restore != null) StopCoroutine(restore);
            StartCoroutine(restore = Restore());
        }
    }

    IEnumerator Restore()
    {
        while (transform.position != Vector3.zero)
        {
            // It moves 0.4 units per frame, and MoveTowards lands exactly on zero, so the loop
            // ends.
            transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, 0.4f);
            ShadowMove();
            yield return 1;
        }
    }

    public void ShadowMove()
    {
        // For example, a mirror at (2.3, 0) puts all three at (2, 0).
        dark.position = transform.position / 1.15f;
        reflectionInner.position = transform.position / 1.15f;
        reflectionOuter.position = transform.position / 1.15f;
    }
}
