using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a battle: "0" the guns, "1" the clowns, "2" the faces. Lasting battleTime wins; the walls
/// closing to their smallest size loses.
/// </summary>
public class Battle : MonoBehaviour
{
    public static Battle current;
    public GameObject walls;
    /// <summary>
    /// The object of each battle id, holding its rows.
    /// </summary>
    public GameObject[] rows = new GameObject[3];
    public GunsRow gunsRow;
    public FaceRow faceRow;
    // With no hits the walls take at least 32.5 seconds to close, so lasting 30 seconds wins.
    public float battleTime = 30;
    private readonly List<string> metIds = new List<string>();
    private GameObject curRow;
    private string winId;
    private string loseId;

    private void Awake()
    {
        current = this;
    }

    public void StartBattle(string id, string win, string lose)
    {
        winId = win;
        loseId = lose;
        GunsRow.ifExit = false;
        FaceRow.ifExit = false;
        ClownRow.ifExit = false;
        curRow = rows[int.Parse(id)];
        walls.SetActive(true);
        curRow.SetActive(true);

        // A row deals its hazards from its Start, which runs once; a battle met again deals anew.
        if (metIds.Contains(id))
        {
            if (id == "0") gunsRow.StartSpawn();
            if (id == "1") faceRow.StartSpawn();
        }
        else
        {
            metIds.Add(id);
        }

        StartCoroutine(Countdown());
    }

    public void Lose()
    {
        StopAllCoroutines();
        EndBattle(loseId);
    }

    private IEnumerator Countdown()
    {
        yield return new WaitForSeconds(battleTime);
        EndBattle(winId);
    }

    private void EndBattle(string actId)
    {
        // The hazards hide on their next pass.
        GunsRow.ifExit = true;
        FaceRow.ifExit = true;
        ClownRow.ifExit = true;
        Walls.current.Stop();
        Memory.AllColliderDisable();
        walls.SetActive(false);
        curRow.SetActive(false);
        Drama.current.GoBackstage(actId);
    }
}
