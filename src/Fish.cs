/*
 * Runs a school of fish as a shared group. Each fish registers in a static list on Start and
 * wanders by turning toward a random point and then pushing forward. Flee interrupts every fish to
 * swim away from the cursor before it resumes wandering. Clear sends them all to the center,
 * destroys them, and empties the list. Turning and thrust are both impulses on the 2D rigidbody,
 * and the fish's local left axis serves as its forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fish : MonoBehaviour
{
    static List<Fish> fishes = new List<Fish>();
    public static string[,] words = new string[2, 14]{
        { "毒·品","逃·避","回·忆","债·务","朋·友","隔·阂","事·故","面·对","自·己","死·亡","遗·忘","挣·扎","内·心","选·择" },
        { "DRUG","ESCAPE","MEMORY","DEBT","FRIEND","ESTRANGE","ACCIDENT","FACE","SELF","DEATH","FORGET","STRUGGLE","HEART","CHOOSE"}
    };
    public Rigidbody2D rbody;
    public Animator anima;
    public Text text;

    void Start()
    {
        fishes.Add(this);
        StartCoroutine(Move(this));
    }

    void Update()
    {
        // The animator speed is the rigidbody speed divided by 3, so moving at 3 units per second
        // drives the "speed" parameter to 1.
        anima.SetFloat("speed", rbody.velocity.magnitude / 3f);
    }

    /// <summary>
    /// Flee from the cursor.
    /// </summary>
    public static void Flee()
    {
        for (int i = 0; i < fishes.Count; i++)
        {
            // The running wander or flee coroutine is stopped first, so the new behavior does not
            // fight the old one.
            fishes[i].GetComponent<MonoBehaviour>().StopAllCoroutines();
            fishes[i].GetComponent<MonoBehaviour>().StartCoroutine(Flee(fishes[i]));
        }
    }

    /// <summary>
    /// Stop moving and swim to center.
    /// </summary>
    public static void Clear()
    {
        for (int i = 0; i < fishes.Count; i++)
        {
            fishes[i].GetComponent<MonoBehaviour>().StopAllCoroutines();
            fishes[i].GetComponent<MonoBehaviour>().StartCoroutine(Clear(fishes[i]));
        }
        // Emptying the list means later Flee or Clear calls no longer reach these fish, even while
        // they are still swimming to the center.
        fishes.Clear();
    }

    /// <summary>
    /// Return the angle between fish and targetPoint.
    /// </summary>
    /// <param name="targetPoint">Default set to Vector3.zero.</param>
    static float GetAngle(Fish fish, Vector3 targetPoint = new Vector3(),bool isOpposite = false)
    {
        float angle;
        Vector3 relativePos = fish.transform.position - targetPoint;

        // Acos(x) range from 180 to 0
        if (relativePos.y >= 0)
        {
            // The arc cosine of x over the length gives a bearing of 0 to 180 degrees for the
            // vector from the target to the fish. The current z rotation is then subtracted from
            // it.
            angle = Mathf.Acos(relativePos.x / relativePos.magnitude) / Mathf.PI * 180f - fish.transform.eulerAngles.z;
        }
        else
        {
            // Below the x axis, the bearing is negated to cover 0 to -180.
            angle = -Mathf.Acos(relativePos.x / relativePos.magnitude) / Mathf.PI * 180f - fish.transform.eulerAngles.z;
        }

        if (angle > 180)
        {
            angle = 360 - angle;
        }
        else if (angle < -180)
        {
            // This folds values back toward the -180 to 180 range. For example, a bearing of -170
            // with a rotation of 30 gives -200, which becomes 160.
            angle = 360 + angle;
        }

        //Record the opposite angle.
        if (isOpposite)
        {
            // Turning by 180 degrees in the direction that keeps the result within range points
            // the fish at the reverse bearing.
            if (angle >= 0)
            {
                angle -= 180;
            }
            else
            {
                angle += 180;
            }
        }

        return angle;
    }

    static IEnumerator Move(Fish fish)
    {
        /*
         * Step 1 : Swim to somewhere.
         * Step 2 : Stay or Do Step 1 again.
         */
        Vector3 targetPoint = Vector3.zero;
        float distance = 0f;

        while (true)
        {
            //Step 1.
            targetPoint = new Vector3(Random.Range(-4f, 4f), Random.Range(-4f, 4f), 0);
            // The distance is measured before the turn, and it later sets how hard the fish
            // pushes.
            distance = Vector3.Distance(fish.transform.position,targetPoint);
            // The torque is the angle over 45 times 2, so a 90 degree offset gives an impulse of
            // 4.
            fish.rbody.AddTorque(GetAngle(fish, targetPoint) / 45f * 2f, ForceMode2D.Impulse);
            yield return new WaitForSeconds(Random.Range(0.5f, 3f));
            // The push is half the distance, so a target 6 units away gets an impulse of 3 along
            // the fish's local left.
            fish.rbody.AddRelativeForce(Vector2.left * distance / 2f, ForceMode2D.Impulse);

            //Step 2.
            yield return new WaitForSeconds(Random.Range(2f, 7f));
        }
    }

    static IEnumerator Flee(Fish fish)
    {
        // The cursor is flattened to z = 0, so only the on-screen distance counts.
        Vector3 targetPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float distance = Vector3.Distance(fish.transform.position, targetPoint);

        if (distance <= 1f)
        {
            // A fish almost under the cursor bolts hard, with a strength of 7 to 8.
            distance = Random.Range(7f, 8f);
        }
        else if (distance <= 7f)
        {
            // Between 1 and 7 units, the push shrinks as the gap grows. For example, 3 units gives
            // 5, and 7 units gives 1.
            distance = 8f - distance;
        }
        else if (distance <= 10f)
        {
            // Fish 7 to 10 units away only drift slightly, and fish beyond 10 units do not move.
            distance = Random.Range(0.5f, 1f);
        }
        else
        {
            distance = 0f;
        }

        // The true flag reverses the angle, so the fish turns away from the cursor.
        fish.rbody.AddTorque(GetAngle(fish, targetPoint, true) / 45f * 2f, ForceMode2D.Impulse);
        yield return new WaitForSeconds(0.3f);
        fish.rbody.AddRelativeForce(Vector2.left * distance / 2f, ForceMode2D.Impulse);

        yield return new WaitForSeconds(Random.Range(6f, 10f));
        // After a 6 to 10 second pause, the fish goes back to its endless wander loop.
        fish.GetComponent<MonoBehaviour>().StartCoroutine(Move(fish));
    }

    static IEnumerator Clear(Fish fish)
    {
        /*
         * Step 1 : Go to the center.
         * Step 2 : Stay or Do Step 1 again.
         * Step 3 : Decay.
         */
        Vector3 targetPoint = Vector3.zero;
        float distance = Vector3.Distance(fish.transform.position,targetPoint);

        //Step 1.
        fish.rbody.AddTorque(GetAngle(fish, targetPoint) / 45f * 2f, ForceMode2D.Impulse);
        yield return new WaitForSeconds(1f);
        // The force scales with the distance to the origin in the same way as in Move.
        fish.rbody.AddRelativeForce(Vector2.left * distance / 2f, ForceMode2D.Impulse);

        //Step 2.
        yield return new WaitForSeconds(Random.Range(3f, 6f));
        // The second approach re-measures from wherever the first push left the fish.
        distance = Vector3.Distance(fish.transform.position, targetPoint);
        fish.rbody.AddTorque(GetAngle(fish, targetPoint) / 45f * 2f, ForceMode2D.Impulse);
        yield return new WaitForSeconds(1f);
        fish.rbody.AddRelativeForce(Vector2.left * distance / 2f, ForceMode2D.Impulse);

        //Step 3.
        yield return new WaitForSeconds(Random.Range(5f,10f));
        // The fish is destroyed 5 to 10 seconds after its second push, whether or not it has
        // reached the center.
        Destroy(fish.gameObject);
    }
}
