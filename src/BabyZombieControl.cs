/*
 * Drives a Spine-animated enemy with six FSM states, one of which is a ranged attack fired from a
 * skeleton bone. Awake passes the SkeletonAnimation to the data-binding component and registers
 * each state with this control as its parent. Start then looks up the bone the ranged state shoots
 * from, and Settup starts the enemy in the move state. The damage overrides switch to the light or
 * die state. OnFreeze and LateUpdateSystem together hold the animation and the shared tween still
 * while the freeze countdown is positive.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Spine;

public class BabyZombieControl : EnemyControl, IZombie
{
    /// <summary>
    /// This is found by name in Start, which runs after Awake, and the ranged attack state reads it
    /// for its shot position. It stays null until Start has run.
    /// </summary>
    public Spine.Bone gunBone;
    public BabyZombieDataBiding dataBiding;
    public FSM_BabyZIdleState idleState;
    public FSM_BabyZMoveState moveState;
    public FSM_BabyZAttackState attackState;
    public FSM_BabyZADistanceState attackDistanceState;
    public FSM_BabyZDieState dieState;
    public FSM_BabyZLightState lightState;

    /// <summary>
    /// The melee and ranged attack states copy one of these two clips into attackSound when they
    /// are entered.
    /// </summary>
    [Space]
    public AudioClip nearSound;
    public AudioClip farSound;

    private void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        // This must happen before any state is entered, because the data-binding setters play
        // their clips through this reference.
        dataBiding.SetupAnim(anim);

        AddState(attackState);
        attackState.parent = this;

        AddState(attackDistanceState);
        attackDistanceState.parent = this;

        AddState(idleState);
        idleState.parent = this;

        AddState(moveState);
        moveState.parent = this;

        AddState(dieState);
        dieState.parent = this;

        AddState(lightState);
        lightState.parent = this;
    }

    private void Start()
    {
        gunBone = anim.skeleton.FindBone("Tongue");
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
        // The check runs before the base call, so it compares timerHit as it stood before this hit
        // reached the base class.
        if (timerHit >= _timeEffect)
            GoToState(lightState);
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // The isDie guard stops repeated lethal hits from entering the die state again, since that
        // state sets isDie at once.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // The scale is captured before the base call so that the value restored when the freeze
        // ends is the one in effect beforehand.
        tempTimeScale = dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        isFrezee = true;
    }

    public override void LateUpdateSystem()
    {
        if (isFrezee)
        {
            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0f)
            {
                // The die and light states keep animating during a freeze, and this return also
                // skips base.LateUpdateSystem for those frames.
                if (CurrentState == dieState || CurrentState == lightState)
                    return;
                if (dataBiding.anim.timeScale != 0f)
                    dataBiding.anim.timeScale = 0f;
                if (isStart)
                    isStart = false;
                if (tween != null)
                    tween.Pause();
            }
            else
            {
                // The freeze countdown has reached zero, so the saved scale, isStart and the
                // paused tween are all restored.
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

    public override void AttackByBullet(string prefabBullet, Vector3 posShoot)
    {
        base.AttackByBullet(prefabBullet, posShoot);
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
