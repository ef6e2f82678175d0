/*
 * Drives the ripple effect for the fish puzzle. Once the puzzle is interactable, a left click on
 * empty space scatters the fish, plays a random ripple and drip at the cursor, and hides the menu.
 * A right click shows the menu, anchored so it opens toward the screen's middle. A background
 * water sound fades in separately.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Ripple : MonoBehaviour
{
    public Animator anima;
    public AudioSource source;
    public AudioSource waterFlowSource;
    public AudioClip[] drip = new AudioClip[3];
    public GameObject menu;

    void Start()
    {
        StartCoroutine(Bloom());
    }

    IEnumerator Bloom()
    {
        StartCoroutine(FadeIn());

        while (true)
        {
            // The loop checks input once per frame, even while input is off.
            yield return 1;

            if (!Puzzle.interactable)
            {
                continue;
            }

            //Left is for playing animations.
            if (Input.GetMouseButtonDown(0) & !EventSystem.current.IsPointerOverGameObject() & !source.isPlaying)
            {
                Fish.Flee();
                menu.SetActive(false);

                transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The integer Range excludes its upper bound, so this plays "RippleBloom1" to
                // "RippleBloom3".
                anima.Play("RippleBloom" + Random.Range(1, 4),0,0f);

                source.clip = drip[Random.Range(0,drip.Length)];
                source.Play();
            }

            //Right is for showing menu.
            if (Input.GetMouseButtonDown(1))
            {
                menu.SetActive(true);
                // A bottom-left pivot makes the menu open upward when the cursor is low, at y ≤
                // 1.5. Otherwise a top-left pivot makes it open downward.
                if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y <= 1.5f)
                {
                    menu.GetComponent<RectTransform>().pivot = Vector2.zero;
                }
                else
                {
                    menu.GetComponent<RectTransform>().pivot = Vector2.up;
                }
                    
                transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(6f);
        // After a 6 second delay, the volume rises by 0.025 every half second and stops once it
        // passes 0.6. From 0, that takes about 12 seconds.
        while (waterFlowSource.volume <= 0.6)
        {
            yield return new WaitForSeconds(0.5f);
            waterFlowSource.volume += 0.025f;
        }
    }
}
