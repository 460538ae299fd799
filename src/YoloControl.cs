/*
 * Controls the basic Yolo enemy on top of EnemyControl. Awake registers five states and points
 * each state's parent back here. Settup and UpdateEnemy send it into move, and damage can switch
 * it to light or die. LateUpdateSystem runs the freeze: while timeFreeze is positive it stops the
 * animation, clears isStart and pauses the state tween, and once the time is used up it restores
 * and resumes them. Several overrides only forward to EnemyControl.
 */
using DG.Tweening;
using UnityEngine;

public class YoloControl : EnemyControl
{
    public YoloDataBiding dataBiding;
    public FSM_YoloAttackState attackState;
    public FSM_YoloIdleState idleState;
    public FSM_YoloMoveState moveState;
    public FSM_YoloDieState dieState;
    public FSM_YoloLightState lightState;

    private void Awake()
    {
        // dataBiding needs the SkeletonAnimation before any state is entered, because every
        // state's OnEnter sets animation flags through it.
        anim = gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        base.AddState(idleState);

        // The states reach the controller through parent, so these assignments must run before
        // Settup calls GoToState.
        this.idleState.parent = this;
        base.AddState(attackState);

        this.attackState.parent = this;
        base.AddState(dieState);
        this.dieState.parent = this;
        base.AddState(lightState);

        this.lightState.parent = this;
        base.AddState(moveState);
        this.moveState.parent = this;
    }
    public override void Settup(ConfigEnemyRecord config_)
    {

        base.Settup(config_);
        base.GoToState(moveState);
    }
    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 transEnemy, int order)
    {
        base.SettupTransSorting(config_, transEnemy, order);
    }
    public override void UpdateEnemy(EnemyControl enemyControl, int order)
    {
        base.UpdateEnemy(enemyControl, order);
        GoToState(moveState);
    }
    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }
    public override void LightDamage(float damage, float _timeEffect)
    {
        // Light is entered only when timerHit has reached _timeEffect, and that check runs before
        // base.LightDamage. The damage itself is passed to base either way.
        if (timerHit >= _timeEffect)
        {
            base.GoToState(lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }
    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // The !isDie check stops a second lethal hit from entering die again, since the die state
        // sets isDie as soon as it is entered.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }
    public override void OnFreeze(float timeFreeze_)
    {
        // The animation speed is saved before freezing so the end of the freeze can restore it. A
        // slowed speed from move is saved as it is.
        tempTimeScale = dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        isFrezee = true;
    }
    public override void LateUpdateSystem()
    {
        if (isFrezee)
        {
            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0)
            {
                // Die and light keep animating and keep their tweens running during a freeze.
                // timeFreeze still counts down for them.
                if (CurrentState == dieState || CurrentState == lightState)
                {
                    return;
                }
                // Written every frame of the freeze, so a state entered mid-freeze that resets the
                // speed to 1 is stopped again.
                if (dataBiding.anim.timeScale != 0)
                    dataBiding.anim.timeScale = 0;
                if (isStart)
                {
                    isStart = false;
                }
                if (tween != null)
                {
                    tween.Pause();
                }
            }
            else
            {
                // Freeze has ended: restore the saved speed, set isStart back, and resume any
                // tween paused above.
                dataBiding.anim.timeScale = tempTimeScale;
                isStart = true;
                isFrezee = false;
                if (tween != null)
                {
                    tween.Play();
                }
            }
        }
        base.LateUpdateSystem();
    }
    public override void OnDead()
    {
        base.OnDead();
    }
    public override void AttackByAnim()
    {
        base.AttackByAnim();
    }
    public override void CheckEnterGameZone()
    {
        base.CheckEnterGameZone();
    }
}
