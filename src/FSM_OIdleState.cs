/*
 * Keeps an OctopussyControl idle for one second of accumulated time, then sends it to the move
 * state, but only while currentHP is above 0.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_OIdleState : FSMState
{
    [SerializeField] public OctopussyControl parent;

    private float time;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        time += Time.deltaTime;
        if (time >= 1 && parent.currentHP > 0)
        {
            parent.GoToState(parent.moveState);
            // time is cleared only here, so time spent in an idle visit that ended early counts
            // toward the next visit.
            time = 0;
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.Idle = false;
        parent.isStart = false;
        base.OnExit();
    }
}
