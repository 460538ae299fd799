/*
 * Move state for a SteelDollControl. Each physics step slides it sideways, applies the slow
 * percentage to the animation and counts toward the attack. Reaching randMove re-enters this
 * state, while reaching config.atk_speed switches to attack.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_SDMoveState : FSMState
{
    [SerializeField]
    public SteelDollControl parent;

    private Transform enemyTrans;

    private float time, randMove;

    private float tempTimeScale;

    private bool isPlay = false;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        enemyTrans = parent.transform;

        // randMove grows by atk_speed / 1.9 on each entry. With atk_speed 3.8 it is 2 after one
        // entry and 4 after two.
        randMove += parent.config.atk_speed / 1.9f;

        // An even roll from 0 to 99 reverses the direction, which is half of the possible values.
        if(Random.Range(0, 100) % 2 == 0)
        {
            parent.speedMove = -parent.speedMove;
        }
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;

        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 oldPos = enemyTrans.position;

        // A lerp with t = fixedDeltaTime moves speedMove * fixedDeltaTime per step. For example,
        // speed 2 over a 0.02 s step moves 0.04 units left.
        enemyTrans.position = Vector3.Lerp(oldPos, new Vector3(oldPos.x - parent.speedMove, oldPos.y, oldPos.z), Time.fixedDeltaTime);

        // slow is a percentage: slow 30 on a base of 1 gives 0.7, and OnExit adds it back.
        if (parent.dataBiding.anim.timeScale != (tempTimeScale - (parent.slow / 100)))
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - (parent.slow / 100);
        }

        parent.CheckEnterGameZone();

        // Past x 6.5 the speed is forced positive, which moves it left, and the attack timer does
        // not advance on that step.
        if(parent.targetBullet.position.x >= 6.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }

        time += Time.deltaTime;

        if(!isPlay && time >= (parent.config.atk_speed - 0.8f))
        {
            parent.PlaySound(parent.warningSound);
            isPlay = true;
        }

        if (time >= parent.config.atk_speed)
        {
            parent.GoToState(parent.attackState);

            time = 0;

            randMove = 0;

            isPlay = false;
        }
        else if (time >= randMove)
        {
            parent.GoToState(parent.moveState);
        }

        if (parent.targetBullet.position.x < 0.5f)
        {
            parent.speedMove = -Mathf.Abs(parent.speedMove);
        }

        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        parent.dataBiding.anim.timeScale = parent.dataBiding.anim.timeScale + (parent.slow / 100);
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
