/*
 * Rerolls its memory at random and hides the gun once GunsRow.ifExit is set.
 */
using System;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public Memory memory;

    public void ReSetMemory()
    {
        memory.RandomSetStatic();
        if (GunsRow.ifExit) gameObject.SetActive(false);
    }
}
