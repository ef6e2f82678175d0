/*
 * Plays short sounds and background music through two pairs of AudioSources, finding clips by name
 * in the audios and bgms lists. Sounds go to the first effect source, or to the second when the
 * first is busy. Music crossfades: every playing BGM source fades out and the new tune starts on
 * the other source. The name STOPALL silences the sources instead of playing a clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EAudio : MonoBehaviour
{
    public static EAudio current;
    public List<AudioClip> audios = new List<AudioClip>();
    public AudioSource[] sources = new AudioSource[2];
    public List<AudioClip> bgms = new List<AudioClip>();
    public AudioSource[] bgmSources = new AudioSource[2];

    private void Awake()
    {
        current = this;
    }

    /// <summary>
    /// An unknown name plays nothing. Volume goes back to 1 because StopAll may have left the
    /// source at 0.
    /// </summary>
    public void Play(string name, bool loop = false)
    {
        if (name == "STOPALL")
        {
            StopAll();
            return;
        }

        for (var i = 0; i < audios.Count; i++)
            if (audios[i].name == name)
            {
                if (sources[0].isPlaying)
                {
                    sources[1].loop = loop;
                    sources[1].volume = 1;
                    sources[1].clip = audios[i];
                    sources[1].Play();
                }
                else
                {
                    sources[0].loop = loop;
                    sources[0].volume = 1;
                    sources[0].clip = audios[i];
                    sources[0].Play();
                }

                break;
            }
    }

    private void StopAll()
    {
        // Every playing source is muted.
        if (sources[0].isPlaying)
        {
            // Clearing loop lets the muted sound end on its own instead of repeating.
            sources[0].loop = false;
            sources[0].volume = 0;
        }
        if (sources[1].isPlaying)
        {
            sources[1].loop = false;
            sources[1].volume = 0;
        }
    }
    
    public void PlayBGM(string name, bool fade = false)
    {
        // A request for the tune that is already audible leaves it playing instead of restarting
        // it.
        if (bgmSources[0].isPlaying & bgmSources[0].volume > 0 && bgmSources[0].clip.name == name) return;
        if (bgmSources[1].isPlaying & bgmSources[1].volume > 0 && bgmSources[1].clip.name == name) return;

        if (bgmSources[0].isPlaying) StartCoroutine(BGMFadeOut(bgmSources[0]));
        if (bgmSources[1].isPlaying) StartCoroutine(BGMFadeOut(bgmSources[1]));
        if (name == "STOPALL") return;

        for (var i = 0; i < bgms.Count; i++)
            if (bgms[i].name == name)
            {
                // Source 0 is used only when it is neither playing nor at volume 0; otherwise the
                // tune goes to source 1. With A on source 0, a request for B fades A out and
                // starts B on source 1.
                if (bgmSources[0].isPlaying || bgmSources[0].volume == 0)
                {
                    if (fade)
                        StartCoroutine(BGMFadeIn(bgmSources[1]));
                    else
                        bgmSources[1].volume = 1;
                    bgmSources[1].clip = bgms[i];
                    bgmSources[1].Play();
                }
                else
                {
                    if (fade)
                        StartCoroutine(BGMFadeIn(bgmSources[0]));
                    else
                        bgmSources[0].volume = 1;
                    bgmSources[0].clip = bgms[i];
                    bgmSources[0].Play();
                }
            }
    }
    
    private IEnumerator BGMFadeOut(AudioSource a)
    {
        // Ends early once the source is given a new tune, so the new tune is not faded out.
        var clip = a.clip;
        while (a.volume > 0 && a.clip == clip)
        {
            // Steps of 0.05 every 0.1 s take a full-volume tune to silence in about 2 s.
            a.volume -= 0.05f;
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    private IEnumerator BGMFadeIn(AudioSource a)
    {
        a.volume = 0;
        while (a.volume < 1)
        {
            // Steps of 0.0125 every 0.1 s bring a fade-in to full volume in about 8 s.
            a.volume += 0.0125f;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
