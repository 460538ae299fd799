/*
 * Drives a shielded zombie enemy through a state machine that has two sets of states, one for
 * while its shield is up and one for after it breaks. Awake registers every state and links it
 * back to this control. Settup then starts the zombie in the shielded idle state. Damage callbacks
 * switch states from there: falling to half health breaks the shield, and reaching zero health
 * kills it. While frozen, LateUpdateSystem halts the animation and the active tween until the
 * freeze time runs out, then restores both.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class DefenderZombieControl : EnemyControl, IZombie
{
    /// <summary>
    /// Stays false until health first drops to half or below while the zombie is still alive; the
    /// die state reads it to choose its animation.
    /// </summary>
    public bool shieldDown = false;
    public DefenderZombieDataBiding dataBiding;
    public FSM_DZIdleState idleState;
    public FSM_DZAttackState attackState;
    public FSM_DZMoveState moveState;
    public FSM_DZDieState dieState;
    public FSM_DZLightState lightState;

    public FSM_DZShieldIdleState idleShieldState;
    public FSM_DZShieldAttackState attackShieldState;
    public FSM_DZShieldMoveState moveShieldState;
    public FSM_DZShieldDieState dieShieldState;
    public FSM_DZShieldLightState lightShieldState;
    public AudioClip shieldSound;
    /// <summary>
    /// Each state gets parent set here so it can reach this control's data, and this must happen
    /// before Settup calls GoToState.
    /// </summary>
    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(idleState);
        idleState.parent = this;
        AddState(attackState);
        attackState.parent = this;
        AddState(moveState);
        moveState.parent = this;
        AddState(dieState);
        dieState.parent = this;
        AddState(lightState);
        lightState.parent = this;

        AddState(idleShieldState);
        idleShieldState.parent = this;
        AddState(attackShieldState);
        attackShieldState.parent = this;
        AddState(moveShieldState);
        moveShieldState.parent = this;
        AddState(dieShieldState);
        dieShieldState.parent = this;
        AddState(lightShieldState);
        lightShieldState.parent = this;
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        // The zombie starts with its shield up rather than in idleState.
        GoToState(idleShieldState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    /// <summary>
    /// This check runs before base.LightDamage, so it sees timerHit as it was before that call.
    /// Above half health the shielded light state is used, at or below half the plain one is used,
    /// and at zero health the state does not change.
    /// </summary>
    public override void LightDamage(float damage , float _timeEffect)
    {
        if (timerHit >= _timeEffect)
        {          
            if (currentHP > maxHP/2)
            {
                GoToState(lightShieldState);
            }
            else
            {
                if (currentHP > 0)
                {
                    GoToState(lightState);
                }
            }            
        }
        base.LightDamage(damage,_timeEffect);        
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage,damageType);
        // The shield breaks only once, and only if the hit leaves the zombie alive. For maxHP 100,
        // a hit taking HP from 60 to 45 breaks it. A hit taking HP from 60 to 0 skips this block,
        // so the die state then plays the animation for a zombie still holding its shield.
        if (shieldDown == false && currentHP <= maxHP / 2 && currentHP > 0)
        {
            PlaySound(shieldSound);
            GoToState(dieShieldState);
            shieldDown = true;
        }

        // The isDie check keeps later hits from entering the die state again.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // The speed is saved before the base call so LateUpdateSystem can restore it when the
        // freeze ends.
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
                // In these states the early return leaves the animation running and also skips
                // base.LateUpdateSystem for this frame, while timeFreeze keeps counting down.
                if (CurrentState == dieState || CurrentState == lightState || CurrentState == lightShieldState || CurrentState == dieShieldState)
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
                // Puts back the speed saved in OnFreeze and resumes the tween paused during the
                // freeze.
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
