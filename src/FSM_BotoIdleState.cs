/*
 * Waits in idle while the player is within attack range, starting an attack each time
 * config.atk_speed seconds have built up. It goes back to move as soon as the range check fails.
 */
using UnityEngine;
using System;

[Serializable]
public class FSM_BotoIdleState : FSMState
{
    [NonSerialized]
    public BotoControl parent;

    /// <summary>
    /// Kept across visits and reset only after an attack starts, so time built up before leaving
    /// idle counts toward the next attack.
    /// </summary>
    float time;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            time += Time.deltaTime;
            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackState);
                time = 0;
            }
        }
        else
        {
            parent.GoToState(parent.moveState);
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
