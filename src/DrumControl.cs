/*
 * Drives a drum-type enemy through four state objects registered with this controller in Awake.
 * Settup starts it moving, OnDamage sends it to the die state on a lethal hit, and LightDamage
 * sends it to the light state. OnFreeze saves the animation speed, and LateUpdateSystem counts
 * timeFreeze down, zeroing animation speed, clearing isStart and pausing the tween while it lasts,
 * then restoring all three.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class DrumControl : EnemyControl
{
    public DrumDataBiding dataBiding;
    public FSM_DIdleState idleState;
    public FSM_DMoveState moveState;
    public FSM_DDieState dieState;
    public FSM_DLightState lightState;
    private void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        // Set up animation
        dataBiding.SetupAnim(anim);
        // Idle state
        AddState(idleState);
        idleState.parent = this;
        // Move State
        AddState(moveState);
        moveState.parent = this;
        // Die State
        AddState(dieState);
        dieState.parent = this;

        AddState(lightState);
        lightState.parent = this;
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        GoToState(moveState);
    }
    public override int SetY(int maxIndex_)
    {
        // Draws a row from 0 to maxIndex_ - 2, because the int Range upper bound is exclusive. It
        // redraws until the row differs from the shared lastYPos, then stores it, so consecutive
        // calls pick different rows.
        while (true)
        {
            int yRandom = UnityEngine.Random.Range(0, maxIndex_ - 1);
            if (yRandom != SingletonMono<DataMissionManager>.instance.lastYPos)
            {
                SingletonMono<DataMissionManager>.instance.lastYPos = yRandom;
                return yRandom;
            }
        }
    }
    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        if (timerHit >= _timeEffect)
        {
            GoToState(lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // The speed is captured before the base call so that the pre-freeze speed is what gets
        // restored.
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

                // Die and light animations keep running during a freeze; this return also skips
                // base.LateUpdateSystem for the frame.
                if (CurrentState == dieState || CurrentState == lightState)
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
                // Once timeFreeze reaches zero or below, animation speed, isStart and the tween
                // are all restored and the freeze ends.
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
    public override void CheckEnterGameZone()
    {
        base.CheckEnterGameZone();
    }
    public override void AttackByAnim()
    {
        base.AttackByAnim();
    }
}
