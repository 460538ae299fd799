/*
 * Drives one enemy type through a state machine. Its five states are serialized fields that Awake
 * registers, with this control set as their parent. Settup starts the machine in move. Damage
 * calls lead into the light or die states. A freeze counts down in LateUpdateSystem, holding the
 * Spine animation at time scale 0 and pausing the running tween until the countdown ends.
 */
using UnityEngine;
using DG.Tweening;

public class BotoControl : EnemyControl
{
    public BotoDataBiding dataBiding;
    public FSM_BotoAttackState attackState;
    public FSM_BotoIdleState idleState;
    public FSM_BotoMoveState moveState;
    public FSM_BotoDieState dieState;
    public FSM_BotoLightState lightState;

    /// <summary>
    /// Each state gets parent assigned right after AddState, and the states reach this control only
    /// through that field, so they need Awake to have run first.
    /// </summary>
    private void Awake()
    {
        anim = gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
        dataBiding.SetupAnim(anim);

        AddState(idleState);
        idleState.parent = this;

        AddState(attackState);
        attackState.parent = this;

        AddState(dieState);
        dieState.parent = this;

        AddState(lightState);
        lightState.parent = this;

        AddState(moveState);
        moveState.parent = this;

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
        // Light is entered only once timerHit has reached the effect time, and the switch happens
        // before base.LightDamage runs.
        if (timerHit >= _timeEffect)
            GoToState(lightState);
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // The die state sets isDie on enter, so this check stops a second lethal hit from
        // restarting the death.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // The scale is saved before base.OnFreeze runs, and LateUpdateSystem puts it back when
        // timeFreeze runs out.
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
                // In die or light the freeze leaves the animation running. This return also skips
                // base.LateUpdateSystem for the frame, while timeFreeze keeps counting down.
                if (CurrentState == dieState || CurrentState == lightState)
                    return;
                if (dataBiding.anim.timeScale != 0)
                    dataBiding.anim.timeScale = 0;
                if (isStart)
                    isStart = false;
                if (tween != null)
                    tween.Pause();
            }
            else
            {
                dataBiding.anim.timeScale = tempTimeScale;
                isStart = true;
                isFrezee = false;
                if (tween != null)
                    tween.Play();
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
