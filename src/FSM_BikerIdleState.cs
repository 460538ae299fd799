/*
 * Passes the Biker straight through: OnEnter shows the idle clip, then switches right away to
 * headupdieState if the target is within attack range, or to headupState otherwise. base.OnEnter
 * runs only after that GoToState call.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_BikerIdleState : FSMState
{
    [SerializeField] public BikerControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;

        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.headupdieState);
        }
        else
        {
            parent.GoToState(parent.headupState);
        }

        base.OnEnter();
    }
    public override void OnExit()
    {
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
