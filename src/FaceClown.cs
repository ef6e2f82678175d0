/*
 * Activates its memory and shows its two faces 1.5 seconds apart. ReSetMemory gives the memory
 * this clown's fixed ifFace value instead of a random one, and hides the clown once FaceRow is
 * exiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceClown : MonoBehaviour
{
    public bool ifFace = false;
    public Memory memory;
    public GameObject[] faces = new GameObject[2];

    private void OnEnable()
    {
        memory.gameObject.SetActive(true);
        StartCoroutine(DelayAwake());
    }

    private IEnumerator DelayAwake()
    {
        faces[0].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        faces[1].SetActive(true);
    }

    public void ReSetMemory()
    {
        memory.ifFace = ifFace;
        if (FaceRow.ifExit) gameObject.SetActive(false);
    }
}
