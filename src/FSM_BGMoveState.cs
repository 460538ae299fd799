/*
 * Wanders the gunner back and forth between x 1.5 and 5.5 and fires after every atk_speed seconds
 * of movement. OnEnter flips direction at random and pushes the re-entry point randMove further
 * out. OnFixedUpdate moves the gunner, applies the slow, and either starts an attack or requests
 * this state again.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_BGMoveState : FSMState
{
    public BigGunnerControl parent;
    private Transform enemyTrans;
    private float time;
    private float randMove;
    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;
        randMove += parent.config.atk_speed / 1.9f;
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            parent.speedMove = -parent.speedMove;
        }
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }



    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100) parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
        parent.CheckEnterGameZone();
        // At or beyond x 5.5 the direction is forced toward negative x and the timers are skipped
        // for that step.
        if (enemyTrans.position.x >= 5.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;

        }
        time += Time.deltaTime;


        // With atk_speed 1.9, randMove is 1 after the first entry, so at time 1 the move state is
        // requested again. If that re-runs OnEnter, randMove becomes 2, so at 1.9 the attack
        // starts and both counters reset.
        if (time >= parent.config.atk_speed )
        {
            parent.GoToState(parent.attackState);

            time = 0;
            randMove = 0;
        }
        else if (time >= randMove)
        {
            parent.GoToState(parent.moveState);

        }

        if (enemyTrans.position.x  < 1.5f)
        {
            parent.speedMove = -Mathf.Abs(parent.speedMove);
        }
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
