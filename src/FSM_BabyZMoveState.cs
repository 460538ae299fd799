/*
 * Drives the ranged enemy's wandering. OnEnter may reverse its direction and may arm a melee
 * approach. Each physics step then moves the enemy, applies the slow to its animation, and picks
 * what comes next: a melee attack once the armed approach reaches range, a ranged attack after
 * config.atk_speed, or another move state after randMove. OnExit undoes the loop sound and the
 * slow.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_BabyZMoveState : FSMState
{
    public BabyZombieControl parent;
    Transform enemyTrans;
    float time;
    float randMove;
    bool isAttack;
    float tempTimeScale;
    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        enemyTrans = parent.transform;
        // randMove is only added to here and is set back to zero when an attack starts. With
        // atk_speed 1.9, each entry raises it by 1.0.
        randMove += parent.config.atk_speed / 1.9f;
        // Random.Range(0, 100) returns an integer from 0 to 99, and exactly half of those are
        // even. Unless the enemy came from the melee state, this gives a 50 % chance to reverse
        // direction, and inside that a further 50 % chance, 25 % overall, to arm a melee approach.
        if (parent.PreviousState != parent.attackState && Random.Range(0, 100) % 2 == 0)
        {
            parent.speedMove = -parent.speedMove;
            if (Random.Range(0, 100) % 2 == 0)
            {
                isAttack = true;
            }
        }
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 pos = parent.transform.position;
        enemyTrans.position = Vector3.Lerp(pos, new Vector3(pos.x - parent.speedMove, pos.y, pos.z), Time.fixedDeltaTime);

        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100f)
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100f;

        parent.CheckEnterGameZone();

        // At x 6.5 or more, speed is made positive, which moves the enemy left, and the attack
        // decisions are skipped for this step.
        if (enemyTrans.position.x >= 6.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }

        // isAttack stays set across steps and entries until a melee attack actually starts.
        if (isAttack)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
            {
                parent.GoToState(parent.attackState);
                time = 0f;
                randMove = 0f;
                isAttack = false;
            }
        }
        else
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. For example, with
            // atk_speed 1.9 and randMove at 1.0, the move state is requested at time 1.0. If that
            // request runs OnEnter again, randMove rises to 2.0, so the ranged attack at time 1.9
            // comes first and resets both values to zero.
            time += Time.deltaTime;
            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackDistanceState);
                time = 0f;
                randMove = 0f;
            }
            else if (time >= randMove)
            {
                parent.GoToState(parent.moveState);
            }
        }
        // Once the target is more than 0.1 inside attack range, speed is made negative, so the
        // enemy moves right and backs off. This runs after the branches above even when one of
        // them has already requested another state.
        if(parent.targetBullet.position.x < parent.playerTrans.position.x + parent.rangerAttack - 0.1f)
            parent.speedMove = -Mathf.Abs(parent.speedMove);
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        // This adds back the slow/100 taken off in OnFixedUpdate, which returns the scale saved in
        // OnEnter as long as slow has not changed.
        parent.dataBiding.anim.timeScale += parent.slow / 100f;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
