/*
 * Switches every beam on when the object is enabled. Extinguish then turns them off in pairs every
 * two seconds, playing one clip from the depth of each pair, and ends puzzle "2" after the fifth
 * pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Beams : MonoBehaviour
{
    public AudioSource aSource;
    public GameObject[] beams = new GameObject[10];
    public AudioClip[] extinguish = new AudioClip[5];

    private void OnEnable()
    {
        for (var i = 0; i < beams.Length; i++) beams[i].SetActive(true);
    }

    public IEnumerator Extinguish()
    {
        // Step i turns off beams 2i and 2i+1 and plays extinguish[i], so the five steps need at
        // least ten beams and five clips.
        for (var i = 0; i <= 4; i++)
        {
            yield return new WaitForSeconds(2f);
            aSource.transform.position = new Vector3(0, 0, beams[2 * i].transform.position.z);
            aSource.clip = extinguish[i];
            aSource.Play();
            beams[2 * i].gameObject.SetActive(false);
            beams[2 * i + 1].gameObject.SetActive(false);
        }

        Puzzle.current.EndPuzzle("2");
    }
}
