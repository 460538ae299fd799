/*
 * Idle state for a LongMouthControl: it turns on the idle animation flag and then, from inside
 * OnEnter, sends the enemy straight on to the attack state.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_LMIdleState : FSMState
{
    [SerializeField]
    public LongMouthControl parent;

    public FSM_LMIdleState()
    {
    }

    public override void OnEnter()
    {
        this.parent.dataBiding.Idle = true;
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        this.parent.GoToState(this.parent.attackState);
        base.OnEnter();
    }

    public override void OnExit()
    {
        // Clearing the flag records the change but plays no animation.
        this.parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
