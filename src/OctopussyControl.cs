/*
 * Links the seven octopus FSM states to this control and adds its own damage and freeze rules on
 * top of EnemyControl. Awake registers each state and sets this as its parent, which must happen
 * before Settup calls GoToState. Damage moves the enemy into the die, light or impact state. A
 * freeze stops its animation, isStart and tween until timeFreeze runs out, except in those three
 * states.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class OctopussyControl : EnemyControl
{
    public Bone gunBone;
    private float hpDamage;

    public OctopussyDataBiding dataBiding;
    //-----------------------------
    public FSM_OArmState armState;
    public FSM_OAttackState attackState;
    public FSM_OIdleState idleState;
    public FSM_OMoveState moveState;
    public FSM_ODieState dieState;
    public FSM_OLightState lightState;
    public FSM_OImpactState impactState;

    public AudioClip meleeSound;
    public AudioClip rangerSound;

    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        //---------------------------------
        AddState(armState);
        armState.parent = this;

        AddState(attackState);
        attackState.parent = this;

        AddState(idleState);
        idleState.parent = this;

        AddState(moveState);
        moveState.parent = this;

        AddState(dieState);
        dieState.parent = this;

        AddState(lightState);
        lightState.parent = this;

        AddState(impactState);
        impactState.parent = this;
    }

    void Start()
    {
        gunBone = anim.skeleton.FindBone("Shoot");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        // Impact threshold example: with maxHP 100 the first impact comes at currentHP 80.
        // OnDamage then raises hpDamage to 40, so the next impact comes at 60, and so on in steps
        // of a fifth.
        hpDamage = maxHP / 5; 
        GoToState(moveState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // The state switch comes before base.LightDamage, and it happens only when timerHit has
        // reached _timeEffect.
        if (timerHit >= _timeEffect)
        {
            GoToState(lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // The isDie check keeps a second lethal hit from entering the die state again, because the
        // die state sets isDie on entry. Only one threshold is passed per hit: a drop from 100 to
        // 50 enters impact and moves the threshold to 60, so the next hit triggers impact again.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }         
        else if(currentHP <= maxHP - hpDamage)
        {
            GoToState(impactState);
            hpDamage = hpDamage + maxHP / 5;
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // Saved so the time scale can be restored when the freeze ends.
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
                // These states keep animating through a freeze, and the early return also skips
                // base.LateUpdateSystem for that frame.
                if (CurrentState == dieState || CurrentState == lightState || CurrentState == impactState)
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
