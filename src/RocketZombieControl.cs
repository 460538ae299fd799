/*
 * Controls a rocket zombie through three FSM states: move, die and light. Awake links the
 * animation component, registers each state and sets its parent, and Settup starts the move
 * flight. Damage goes to light when timerHit has reached the effect time, and to die once HP
 * reaches zero. Freezing is handled in LateUpdateSystem. While frozen it zeroes the animation
 * speed and pauses the flight tweens and particles. When the timer runs out it restores them. It
 * skips this work while the zombie is dying or lit.
 */
using UnityEngine;
using Spine;
using DG.Tweening;
using Spine.Unity;
public class RocketZombieControl : EnemyControl, IZombie
{

    public RocketZombieDataBiding dataBiding;
    public FSM_RZMoveState moveState;
    public FSM_RZDieState dieState;
    public FSM_RZLightState lightState;
    /// <summary>
    /// Child renderer whose sort order is kept one above the body.
    /// </summary>
    Transform transSmoke;
    public ParticleSystem parSystem;
    private void Awake()
    {
        // Expects a child named "Rocket Smoke" with a child "solo_gun_smoke"; Find returns null if
        // either is missing and the chained call then throws.
        transSmoke = transform.Find("Rocket Smoke").Find("solo_gun_smoke");
        dataBiding.SetupAnim(gameObject.GetComponent<SkeletonAnimation>());
        anim = GetComponent<SkeletonAnimation>();
        // Each state gets its parent before Settup calls GoToState, since every state's OnEnter
        // dereferences parent.
        AddState(moveState);
        moveState.parent = this;
        AddState(dieState);
        dieState.parent = this;
        AddState(lightState);
        lightState.parent = this;
    }
    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        // Flight starts in Settup rather than Awake, so it runs only once a config has been
        // applied.
        GoToState(moveState);
    }
    public override Vector3 SetRandom(int y_, ConfigLayerRecord configLayer_)
    {
        // x is fixed at 5; y grows with the lane: lane 2 with distanceLine 1 gives 2 × 1 × 1.2 +
        // 3.6 = 6.0.
        Vector3 posRandom = new Vector3(5, (y_ * configLayer_.distanceLine) * 1.2f + 3.6f, 0);
        return posRandom;
    }
    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 transEnemy, int order)
    {
        base.SettupTransSorting(config_, transEnemy, order);
        transSmoke.GetComponent<Renderer>().sortingLayerName = "default";
        // One above the body so the smoke draws in front of it.
        transSmoke.GetComponent<Renderer>().sortingOrder = render.sortingOrder + 1;
    }

    public override void OnApplyDamage(float damage, BodyType typeBody,bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // Switches to light before base.LightDamage runs.
        if (timerHit >= _timeEffect)
        {
            GoToState(lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // isDie is set in the die state's OnEnter, so further damage after death does not re-enter
        // it.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }
    public override void OnFreeze(float timeFreeze_)
    {
        // The current speed is saved before the base call so it can be restored when the freeze
        // ends.
        tempTimeScale = dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        isFrezee = true;
    }
    public override void LateUpdateSystem()
    {
        if (isFrezee)
        {
            // Counts down every frame once a freeze starts; the flag clears only when the timer
            // runs out.
            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0)
            {
                // Dying and lit zombies keep animating; this early return also skips
                // base.LateUpdateSystem for that frame.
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
                if (sequence != null)
                {
                    sequence.Pause();
                }
                // parSystem is optional; null is skipped.
                if (parSystem != null)
                {
                    parSystem.Pause();
                }
            }
            else
            {
                // Restores the speed saved in OnFreeze.
                dataBiding.anim.timeScale = tempTimeScale;
                isStart = true;
                isFrezee = false;
                if (tween != null)
                {
                    tween.Play();
                }
                if (sequence != null)
                {
                    sequence.Play();
                }
                if (parSystem != null)
                {
                    parSystem.Play();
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

    /// <summary>
    /// Empty, so calls have no effect on this enemy.
    /// </summary>
    public override void JumpBack(int _value)
    {
       
    }

}
