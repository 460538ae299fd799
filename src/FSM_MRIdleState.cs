/*
 * Idle pause for a MeatRollerControl: after 0.667 seconds of accumulated idle time it sends the
 * enemy on to the move state.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_MRIdleState : FSMState
{
    [SerializeField]
    public MeatRollerControl parent;

    private float time;

    public FSM_MRIdleState()
    {
    }

    public override void OnEnter()
    {
        this.parent.dataBiding.Idle = true;
        this.parent.isStart = true;
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        this.time += Time.deltaTime;
        // A dead enemy is never sent to move. time is cleared only on that switch, so an idle that
        // is cut short keeps its count for the next visit.
        if (this.time >= 0.667f && this.parent.currentHP > 0f)
        {
            this.parent.GoToState(this.parent.moveState);
            this.time = 0f;
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.Idle = false;
        this.parent.isStart = false;
        base.OnExit();
    }
}
