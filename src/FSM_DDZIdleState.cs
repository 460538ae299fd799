/*
 * Idles while the player is within attack range. Once config.atk_speed seconds have built up
 * there, it picks a mouth or hand attack at random; out of range, it goes back to move.
 */
using UnityEngine;
using System;

[Serializable]
public class FSM_DDZIdleState : FSMState
{
    [NonSerialized]
    public DaddyZombieControl parent;

    /// <summary>
    /// Not reset on enter, so time built up on an earlier visit still counts.
    /// </summary>
    float time;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        // Range(0, 2) on ints returns 0 or 1, so the snarl plays on about half of the entries.
        if (UnityEngine.Random.Range(0, 2) == 0)
            parent.PlaySound(parent.snarlSound);
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            time += Time.deltaTime;
            if( time >= parent.config.atk_speed)
            {
                // Of the 100 values 0 to 99, 50 are even, so mouth and hand are equally likely.
                if (UnityEngine.Random.Range(0,100)%2 == 0)
                {
                    parent.GoToState(parent.mouthState);
                }
                else
                {
                    parent.GoToState(parent.handState);
                }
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
