/*
 * Builds a row of ten happy clowns and five sad clowns from two template objects and parents the
 * copies under this object. It then shows them in waves of two happy clowns and one sad clown, one
 * wave a second. Each start of spawning clears the static ifExit flag, which every row of this
 * type shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClownRow : MonoBehaviour
{
    public static bool ifExit = false;
    public GameObject happyClown;
    public GameObject sadClown;
    private List<GameObject> happyClowns = new List<GameObject>();
    private List<GameObject> sadClowns = new List<GameObject>();

    // Use this for initialization
    private void Start()
    {
        happyClowns.Add(happyClown);
        // Nine copies plus the template make ten happy clowns, indexes 0 to 9. Each copy sits at i
        // + 1 because the template holds index 0.
        for (var i = 0; i <= 8; i++)
        {
            happyClowns.Add(Instantiate(happyClown));
            happyClowns[i + 1].transform.SetParent(transform, false);
        }

        sadClowns.Add(sadClown);
        for (var i = 0; i <= 3; i++)
        {
            sadClowns.Add(Instantiate(sadClown));
            sadClowns[i + 1].transform.SetParent(transform, false);
        }

        StartSpawn();
    }

    private void StartSpawn()
    {
        ifExit = false;
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        // Wave i shows happy clowns 2i and 2i+1 and sad clown i, so five waves use all ten happy
        // clowns and all five sad clowns.
        for (var i = 0; i <= 4; i++)
        {
            happyClowns[i * 2].SetActive(true);
            happyClowns[i * 2 + 1].SetActive(true);
            sadClowns[i].SetActive(true);
            yield return new WaitForSeconds(1f);
        }
    }
}
