/*
 * Runs the battle box. FixedUpdate moves its size toward targetSize at curSpeed units per second,
 * and reaching escapeSize, 50 by 50, loses the battle. The box starts at faceSize, 700 by 500,
 * already shrinking. An Escape hit shrinks it faster and turns it red for two seconds; a Face hit
 * grows it back toward full size in green for one second before it shrinks again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Walls : MonoBehaviour
{
    public static Walls current;
    private RectTransform rect;
    public Image heart;
    private Vector2 escapeSize = new Vector2(50, 50);
    private Vector2 faceSize = new Vector2(700, 500);
    private Vector2 targetSize = new Vector2(50, 50);
    private float escapeSpeed = 90;
    private float faceSpeed = 110;
    private float normalSpeed = 20;
    private float curSpeed = 20;
    private bool ifLose;

    private void Awake()
    {
        current = this;
        rect = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        rect.sizeDelta = faceSize;
        targetSize = escapeSize;
        ifLose = false;
        // A hit's speed and color are reset here too, since disabling stops its coroutine.
        curSpeed = normalSpeed;
        GetComponent<Image>().CrossFadeColor(Color.white, 0f, false, false);
        heart.CrossFadeColor(Color.white, 0f, false, false);
    }

    public void Escape()
    {
        SEffect.current.Play("Escape");
        // Stopping the running color coroutine lets a new hit replace the previous hit's timer and
        // colors.
        StopAllCoroutines();
        targetSize = escapeSize;
        StartCoroutine(Red());
    }

    public void Face()
    {
        StopAllCoroutines();
        targetSize = faceSize;
        StartCoroutine(Green());
    }

    public void Stop()
    {
        // Freezes the box at its present size. A Green coroutine that is still running sets the
        // target back to escapeSize when its second ends.
        targetSize = rect.sizeDelta;
    }

    private IEnumerator Red()
    {
        curSpeed = escapeSpeed;
        GetComponent<Image>().CrossFadeColor(Memory.escapeColor, 0.5f, false, false);
        heart.CrossFadeColor(Memory.escapeColor, 0.5f, false, false);
        yield return new WaitForSeconds(2f);
        curSpeed = normalSpeed;
        GetComponent<Image>().CrossFadeColor(Color.white, 0.5f, false, false);
        heart.CrossFadeColor(Color.white, 0.5f, false, false);
    }

    private IEnumerator Green()
    {
        curSpeed = faceSpeed;
        GetComponent<Image>().CrossFadeColor(Memory.faceColor, 0.5f, false, false);
        heart.CrossFadeColor(Memory.faceColor, 0.5f, false, false);
        yield return new WaitForSeconds(1f);
        curSpeed = normalSpeed;
        targetSize = escapeSize;
        GetComponent<Image>().CrossFadeColor(Color.white, 0.5f, false, false);
        heart.CrossFadeColor(Color.white, 0.5f, false, false);
    }

    private void FixedUpdate()
    {
        // MoveTowards moves by the length of the size vector. From 700 by 500 to 50 by 50 is about
        // 791 units, which takes about 40 s at speed 20. Two seconds at speed 90 take off 180
        // units.
        rect.sizeDelta = Vector2.MoveTowards(rect.sizeDelta, targetSize, Time.fixedDeltaTime * curSpeed);
        // ifLose makes Lose fire once a battle; OnEnable clears it for the next one.
        if (rect.sizeDelta == escapeSize & !ifLose)
        {
            ifLose = true;
            Battle.current.Lose();
        }
    }
}
