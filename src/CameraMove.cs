/*
 * Drives a physics-moved camera through a puzzle. Forward thrust works once the puzzle is
 * interactable, and sideways thrust unlocks at the first collision. That first collision also
 * starts a 15 second timer that puts out the beams. While sideways movement stays locked, a
 * background check nudges the player with a hint every 10 seconds.
 */
using System.Collections;
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Rigidbody rbody;
    public Beams beams;
    public bool sideMovable;

    void OnEnable()
    {
        // Each enable restarts from the origin with the beams lit and sideways thrust locked, so
        // re-entering the puzzle always begins from the same place.
        transform.position = Vector3.zero;
        sideMovable = false;
        beams.gameObject.SetActive(true);
        // The hint loop is started again on every enable, so each run of the puzzle gets its own
        // reminder cycle.
        StartCoroutine(Check());
    }

    void FixedUpdate()
    {
        if (!Puzzle.interactable)
            return;

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            // An impulse is added on every physics step while the key is held, so speed keeps
            // building along the camera's own forward axis.
            rbody.AddRelativeForce(Vector3.forward, ForceMode.Impulse);
        }

        // Until the first collision, only forward movement is possible.
        if (!sideMovable)
            return;

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            rbody.AddRelativeForce(Vector3.left, ForceMode.Impulse);
        }

        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            rbody.AddRelativeForce(Vector3.right, ForceMode.Impulse);
        }
    }

    IEnumerator Check()
    {
        // Yielding a plain number waits one frame, so this polls every frame until the puzzle
        // accepts input.
        while (!Puzzle.interactable)
            yield return 4;

        yield return new WaitForSeconds(10f);
        while (!sideMovable)
        {
            // The hint only appears if the player is not already pushing forward at that moment,
            // and it repeats every 10 seconds until sideways movement unlocks.
            if (!Input.GetKey(KeyCode.W) & !Input.GetKey(KeyCode.UpArrow))
            {
                Hint.current.UpdateHint("hint0", false, Color.white);
            }
            yield return new WaitForSeconds(10f);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Only the first collision after an enable counts, because OnEnable is the only place that
        // clears the flag. Later hits start no extra countdowns.
        if (!sideMovable)
        {
            sideMovable = true;
            StartCoroutine(Countdown());
        }
    }

    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(15f);
        // The coroutine runs on the beams component, so it belongs to that object rather than to
        // the camera.
        beams.StartCoroutine(beams.Extinguish());
    }
}
