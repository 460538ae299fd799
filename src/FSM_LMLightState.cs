/*
 * Light-hit state for a LongMouthControl. It plays the light animation and counts down the
 * parent's timeEffect each frame, then sends the enemy back to what it was doing once the effect
 * runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_LMLightState : FSMState
{
    [SerializeField]
    public LongMouthControl parent;

    public FSM_LMLightState()
    {
    }

    public override void OnEnter()
    {
        this.parent.dataBiding.Light = true;
        this.parent.isStart = true;
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        this.parent.timeEffect -= Time.deltaTime;
        // An enemy at 0 HP or less is never moved out of here, so a pending death is not
        // overridden.
        if (this.parent.timeEffect <= 0f && this.parent.currentHP > 0f)
        {
            // If the previous state was light itself, going back would repeat it, so move is used
            // instead.
            if (this.parent.PreviousState != this.parent.lightState)
            {
                this.parent.GoToState(this.parent.PreviousState);
            }
            else
            {
                this.parent.GoToState(this.parent.moveState);
            }
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.Light = false;
        this.parent.isStart = false;
        base.OnExit();
    }
}
