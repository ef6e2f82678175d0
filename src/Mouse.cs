/*
 * Each frame, this object moves to the pointer's world position, and the Vector2 cast sets z to 0.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    void Update()
    {
        GetComponent<Transform>().position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
