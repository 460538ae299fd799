/*
 * Enemy controller for Yololo. Awake registers its six FSM states and gives each one a
 * back-reference, Settup starts it in moveState, and the damage, stun and freeze handlers pick
 * states from there. When HP first drops to half it plays coverSound and enters changeState once;
 * at zero HP it dies. Freezing sets the animation speed to zero, pauses the current tween and
 * clears isStart until timeFreeze runs out, then restores all three.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class YololoControl : EnemyControl
{
    public AudioClip coverSound;
    public YololoDataBiding dataBiding;
    public FSM_YLLAttackState attackState;
    public FSM_YLLIdleState idleState;
    public FSM_YLLMoveState moveState;
    public FSM_YLLDieState dieState;
    public FSM_YLLChangeState changeState;
    public FSM_YLLLightState lightState;

    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);

        // Every state reads parent in OnEnter, so each parent link must be set before that state
        // is first entered.
        AddState(attackState);
        attackState.parent = this;

        AddState(idleState);
        this.idleState.parent = this;

        AddState(moveState);
        this.moveState.parent = this;

        AddState(dieState);
        this.dieState.parent = this;

        AddState(changeState);
        this.changeState.parent = this;

        AddState(lightState);
        this.lightState.parent = this;
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        GoToState(moveState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // The stun is entered only when timerHit has reached the effect time, so hits arriving
        // faster than that still apply damage but do not restart the stun.
        if (timerHit >= _timeEffect)
        {
            GoToState(lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // With maxHP 100, HP 40 triggers the one-time change and isChange blocks any repeat. HP 0
        // goes to dieState unless the enemy is already dead.
        if (currentHP <= maxHP / 2)
        {
            if (currentHP <= 0 && !isDie)
            {
                GoToState(dieState);
            }
            else if (!isChange)
            {
                PlaySound(coverSound);
                GoToState(changeState);
                isChange = true;
            }
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // The speed is captured before the base freeze call so that LateUpdateSystem can restore
        // it when the freeze ends.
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
                // Die, light and change states keep animating through a freeze. This return also
                // skips base.LateUpdateSystem for that frame.
                if (CurrentState == dieState || CurrentState == lightState  || CurrentState == changeState)
                {
                    return;
                }
                if (dataBiding.anim.timeScale != 0)
                {
                    dataBiding.anim.timeScale = 0;
                }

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
                // The freeze ends in the same frame that the countdown reaches zero or below.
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
