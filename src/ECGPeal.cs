/*
 * Plays a short or long beep through one audio source, whose volume rises gradually after a 6
 * second delay.
 */
using System.Collections;
using UnityEngine;

public class ECGPeal : MonoBehaviour
{
    public AudioSource source;
    public AudioClip shortPeal;
    public AudioClip longPeal;

    void Start()
    {
        StartCoroutine(FadeIn());
    }

    public void PlayShort()
    {
        source.clip = shortPeal;
        source.Play();
    }

    public void PlayLong()
    {
        source.clip = longPeal;
        source.Play();
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(6f);
        // The volume rises by 0.05 every half second, so going from 0 to 1 takes about 10 seconds.
        while (source.volume < 1)
        {
            yield return new WaitForSeconds(0.5f);
            source.volume += 0.05f;
        }
    }
}
