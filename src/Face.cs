/*
 * Drives a group of five faces. Enabling shows them, rotated 180 degrees about z while the group
 * sits below y 0, and ReSetMemory rerolls each one.
 */
using System;
using UnityEngine;

public class Face : MonoBehaviour
{
    public Sprite faceSprite;
    public Sprite escapeSprite;
    public GameObject[] faces = new GameObject[5];

    private void OnEnable()
    {
        if (transform.position.y < 0)
            for (var i = 0; i <= 4; i++)
                faces[i].transform.Rotate(new Vector3(0, 0, 180));

        for (var i = 0; i <= 4; i++)
            faces[i].SetActive(true);
    }

    public void ReSetMemory()
    {
        for (var i = 0; i <= 4; i++)
        {
            // A roll of at least escapeProbability, 0.8 by default, makes a face, so about one in
            // five rolls does. The rest show escapeSprite.
            var tempIsFace = UnityEngine.Random.Range(0f, 1f) >= Memory.escapeProbability;
            faces[i].GetComponent<Memory>().ifFace = tempIsFace;
            if (tempIsFace)
                faces[i].GetComponent<SpriteRenderer>().sprite = faceSprite;
            else
                faces[i].GetComponent<SpriteRenderer>().sprite = escapeSprite;
        }

        if (FaceRow.ifExit) gameObject.SetActive(false);
    }
}
