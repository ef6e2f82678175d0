/*
 * Plays a named animation state on layer 0 from its start, clearing the ifStop flag, and can also
 * play the sound of the same name. StopByEAudio sets ifStop only when neither EAudio effect source
 * is playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SEffect : MonoBehaviour
{
    public static SEffect current;
    public AudioSource audioSource;
    public Animator anima;
    public OLDTVScreen screen;
    public OLDTVTube tube;

    private void Awake()
    {
        current = this;
    }

    public void Play(string name, bool needExtraAudio = false)
    {
        anima.SetBool("ifStop", false);
        anima.Play(name, 0, 0f);
        if (needExtraAudio) EAudio.current.Play(name);
    }

    public void StopByEAudio()
    {
        if (!EAudio.current.sources[0].isPlaying & !EAudio.current.sources[1].isPlaying) anima.SetBool("ifStop", true);
    }
}
