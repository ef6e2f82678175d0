/*
 * Routes keyboard input to the handler that suits the drama's state: lines advance or finish
 * typing, forks take confirm and change keys, and other states take no keys here. ChangeHandle
 * must run after each state change, which Drama's state setter does. Escape shows a control hint,
 * and holding it long enough quits.
 */
using UnityEngine;

public class StageInput : MonoBehaviour
{
    private Handle _handle;
    private int pressTime;

    private void Start()
    {
        ChangeHandle();
    }

    private void Update()
    {
        _handle();
        if (Input.GetKeyDown(KeyCode.Escape)) Hint.current.UpdateHint("control0", false, Color.white);
    }

    private void FixedUpdate()
    {
        // Key presses and releases belong to render frames, which may have no fixed step, so the
        // count is reset by the key's state.
        if (!Input.GetKey(KeyCode.Escape))
            pressTime = 0;
        if (Input.GetKey(KeyCode.Escape))
            if (++pressTime >= 100)
                Application.Quit();
    }

    private void LinesHandle()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            // While a hint is still typing, the key does nothing. While lines are typing, it
            // finishes them. Only finished lines move the script on.
            if (Hint.current.isHintTyping) return;
            if (Lines.current.isLinesTyping) Lines.current.SkipType();
            else Drama.current.SortActs();
        }
    }

    private void ForkHandle()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) Fork.Confirm();

        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.UpArrow) ||
            Input.GetKeyDown(KeyCode.DownArrow))
            Fork.Change();
    }

    private void BattleHandle()
    {
    }

    public void ChangeHandle()
    {
        switch (Drama.current.state)
        {
            case State.lines:
                _handle = LinesHandle;
                break;
            case State.fork:
                _handle = ForkHandle;
                break;
            case State.other:
                _handle = BattleHandle;
                break;
        }
    }

    private delegate void Handle();
}
