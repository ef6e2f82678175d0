/*
 * Moves the player's heart 0.1 units per physics step with WASD or the arrow keys. It reports each
 * memory it touches to Walls as an escape or a face.
 */
using System;
using UnityEngine;

public class Heart : MonoBehaviour
{
    private void OnEnable()
    {
        transform.position = Vector3.zero;
    }

    private void FixedUpdate()
    {
        // Up wins over down, and left over right, when both keys are held. The two axes combine
        // for diagonal moves.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            transform.position += new Vector3(0, 0.1f, 0);
        else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            transform.position += new Vector3(0, -0.1f, 0);
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            transform.position += new Vector3(-0.1f, 0, 0);
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            transform.position += new Vector3(0.1f, 0, 0);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The memory's collider is disabled first so the same memory counts only once. Every
        // collider the heart touches needs a Memory component.
        other.GetComponent<Memory>().ColliderDisable();
        if (!other.GetComponent<Memory>().ifFace)
            Walls.current.Escape();
        else
            Walls.current.Face();
    }
}
