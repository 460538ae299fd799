using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPMoveState : FSMState
{
    public JumperControl parent;

    private Transform enemyTrans;

    private float attackRange;

    private float time;

    private float randMove;

    public override void OnEnter()
    {
        this.parent.dataBiding.Move = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;

        randMove += parent.config.atk_speed / 1.9f;

        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            parent.speedMove = -parent.speedMove;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.isDamage)
        {
            parent.isStart = false;
            parent.tween = enemyTrans.DOLocalMoveY(parent.posYBegin + SingletonMono<ScenceConfig>.instance.posInitMonster.position.y, 2 / parent.config.speed).OnComplete(() =>
            {
                parent.isFly = false;
                parent.audioSource.Stop();
                parent.GoToState(parent.idleState);
            });
        }
        base.OnEnter();

    }

    public override void OnFixedUpdate()
    {
        var currentPos = this.parent.transform.position;

        enemyTrans.position = Vector3.Lerp(currentPos, new Vector3(currentPos.x - parent.speedMove, currentPos.y, currentPos.z), Time.fixedDeltaTime);

        parent.CheckEnterGameZone();

        if (enemyTrans.position.x >= 5.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }
        else
        {
            time += Time.fixedDeltaTime;
            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackFlyState);
                time = 0;
                randMove = 0;
            }
            else if (time >= randMove)
            {
                parent.GoToState(parent.moveState);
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
        parent.audioSource.loop = false;
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.isStart = false;
        this.parent.dataBiding.Move = false;
        base.OnExit();
    }
}
