/*
 * Moves a LongMouthControl left and right inside an x band, slowed by the parent's slow
 * percentage, and times its attacks. Each FixedUpdate shifts the body, bounces it at x 5.5 and
 * 1.5, and advances a timer. Reaching config.atk_speed goes to attack and clears both timers,
 * while reaching randMove re-enters move, which may reverse the direction.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_LMMoveState : FSMState
{
    public LongMouthControl parent;

    private Transform enemyTrans;

    private float time;

    private float randMove;

    private float tempTimeScale;

    public FSM_LMMoveState()
    {
    }

    public override void OnEnter()
    {
        this.parent.dataBiding.Move = true;
        this.parent.isStart = true;

        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        this.enemyTrans = this.parent.transform;
        // randMove is added to, not set, so each re-entry pushes the next one later; with
        // atk_speed 3.8 it rises by 2 per entry until an attack resets it to 0.
        this.randMove += this.parent.config.atk_speed / 1.9f;
        // Range(0, 100) gives 0 to 99, so 50 of the 100 values flip the direction.
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            this.parent.speedMove = -this.parent.speedMove;
        }
        // Saved so the slowed rate is always computed from the entry speed: slow 25 on a scale of
        // 1 gives 0.75.
        this.tempTimeScale = this.parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 position = this.enemyTrans.position;
        // Lerp with t = fixedDeltaTime moves x by speedMove times the step, so a positive
        // speedMove goes left: speedMove 2 with a 0.02 s step moves 0.04.
        this.enemyTrans.position = Vector3.Lerp(position,
            new Vector3(
                position.x - this.parent.speedMove,
                position.y,
                position.z),
                Time.fixedDeltaTime);
        if (this.parent.dataBiding.anim.timeScale !=
            this.tempTimeScale - this.parent.slow / 100f)
        {
            this.parent.dataBiding.anim.timeScale =
                this.tempTimeScale - this.parent.slow / 100f;
        }
        this.parent.CheckEnterGameZone();
        // At the right bound speed is forced positive (leftward), and the timer is skipped for
        // that step.
        if (this.enemyTrans.position.x >= 5.5f)
        {
            this.parent.speedMove = Mathf.Abs(this.parent.speedMove);
            return;
        }
        else
        {
            this.time += Time.deltaTime;
            if (this.time >= this.parent.config.atk_speed)
            {
                this.parent.GoToState(this.parent.attackState);
                this.time = 0f;
                this.randMove = 0f;
            }
            else if (this.time >= this.randMove)
            {
                // Re-entering runs OnEnter again; time is not reset here, so the attack deadline
                // still counts from the last attack.
                this.parent.GoToState(this.parent.moveState);
            }
            if (this.enemyTrans.position.x < 1.5f)
            {
                this.parent.speedMove = -Mathf.Abs(this.parent.speedMove);
            }
        }
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        // Adds the slow back onto the time scale that was set from the slowed rate.
        this.parent.dataBiding.anim.timeScale =
            this.parent.dataBiding.anim.timeScale + this.parent.slow / 100f;
        this.parent.isStart = false;
        this.parent.dataBiding.Move = false;
        base.OnExit();
    }
}
