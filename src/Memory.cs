/*
 * Each memory is a colored, collidable sprite that the heart can hit. Setting ifFace paints it
 * with the green face color or the red escape color and re-enables its collider; a hit turns it
 * white and disables the collider. Every memory joins the static allMemories list in Start, so
 * AllColliderDisable can reach them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Memory : MonoBehaviour
{
    public static List<Memory> allMemories = new List<Memory>();
    public static Color faceColor = new Color(0.39215687f, 1, 0.34509805f);
    public static Color escapeColor = new Color(1, 0.34509805f, 0.34509805f);
    public static float escapeProbability = 0.8f;
    private SpriteRenderer sprite;
    private bool _ifFace = false;

    public bool ifFace
    {
        get => _ifFace;
        set => SetStatic(value);
    }

    private void Start()
    {
        // sprite is found here, so ifFace must not be set before Start has run.
        sprite = GetComponent<SpriteRenderer>();
        allMemories.Add(this);
    }

    public void RandomSetStatic()
    {
        ifFace = UnityEngine.Random.Range(0f, 1f) >= escapeProbability;
    }

    public void ColliderDisable()
    {
        GetComponent<PolygonCollider2D>().enabled = false;
        sprite.color = Color.white;
    }

    public static void AllColliderDisable()
    {
        foreach (var memory in allMemories)
            if (memory != null) memory.ColliderDisable();
    }

    private void SetStatic(bool ifFace)
    {
        if (ifFace)
            sprite.color = faceColor;
        else
            sprite.color = escapeColor;
        GetComponent<PolygonCollider2D>().enabled = true;
        _ifFace = ifFace;
    }
}
