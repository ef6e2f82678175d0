/*
 * Builds six guns from one template and activates one every two seconds. Each gun's Animator and
 * the Animator of its Image child get the current translation and swing speeds through their Speed
 * parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunsRow : MonoBehaviour
{
    public GameObject gun;
    public static bool ifExit = false;
    private readonly List<GameObject> guns = new List<GameObject>();
    private float translationSpeed = 1;
    private float swingSpeed = 1;

    // Use this for initialization
    private void Start()
    {
        guns.Add(gun);
        // Five copies plus the template make six guns, which is the count Spawn walks through
        // through maxGunsCount.
        for (var i = 0; i <= 4; i++)
        {
            guns.Add(Instantiate(gun));
            guns[i + 1].transform.SetParent(transform, false);
        }

        StartSpawn();
    }

    public void StartSpawn()
    {
        ifExit = false;
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        for (var i = 0; i <= maxGunsCount - 1; i++)
        {
            guns[i].SetActive(true);
            guns[i].GetComponent<Animator>().SetFloat("Speed", translationSpeed);
            guns[i].transform.Find("Image").GetComponent<Animator>().SetFloat("Speed", swingSpeed);
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Spawn reads the speeds as each gun appears, so a call made mid-spawn changes only the guns
    /// still to come.
    /// </summary>
    public void SetSpeed(float swing = 1, float translation = 1)
    {
        swingSpeed = swing;
        translationSpeed = translation;
    }

    public static int maxGunsCount = 6;
}
