using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPIdleState : FSMState
{
    public JumperControl parent;

    private Transform enemyTrans;

    private float time;

    private float randMove;

    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;

        randMove += parent.config.atk_speed / 1.9f;

        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            parent.speedMove = -parent.speedMove;

        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 currentPos = enemyTrans.position;

        enemyTrans.position = Vector3.Lerp(currentPos, new Vector3(currentPos.x - parent.speedMove, currentPos.y, currentPos.z), Time.fixedDeltaTime);

        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100)
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;

        parent.CheckEnterGameZone();

        if (enemyTrans.position.x >= 5.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }
        else
        {
            time += Time.deltaTime;

            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackState);
                time = 0;
                randMove = 0;
            }
            else if (time >= randMove)
            {
                parent.GoToState(parent.idleState);
            }

            if (enemyTrans.position.x < 1.5f)
            {
                parent.speedMove = -Mathf.Abs(parent.speedMove);
            }
        }
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        this.parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
