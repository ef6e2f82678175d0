/*
 * Starts two happy and two sad clowns by activating the child named FaceClown of one of each every
 * two seconds. StartSpawn clears the shared ifExit flag, which Face and FaceClown check to hide
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceRow : MonoBehaviour
{
    public static bool ifExit = false;
    public GameObject[] happyClowns = new GameObject[2];
    public GameObject[] SadClown = new GameObject[2];

    // Use this for initialization
    private void Start()
    {
        StartSpawn();
    }

    public void StartSpawn()
    {
        ifExit = false;
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        for (var i = 0; i <= 1; i++)
        {
            happyClowns[i].transform.Find("FaceClown").gameObject.SetActive(true);
            SadClown[i].transform.Find("FaceClown").gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
        }
    }
}
