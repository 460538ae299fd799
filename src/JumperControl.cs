/*
 * Controls the jumper enemy, which has two gun bones and seven registered states, each with its
 * parent wired to this control in Awake. Settup starts it in the move state, and SetRandom derives
 * its spawn height from a layer row. Light hits pick between two light states depending on the
 * current state. Freezing runs through LateUpdateSystem in the same way as for the ganker.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class JumperControl : EnemyControl
{
   
    public Spine.Bone gunBone1;

    public Spine.Bone gunBone2;

    public JumperDataBiding dataBiding;

    public FSM_JPAttackState attackState;

    public FSM_JPAttackFlyState attackFlyState;

    public FSM_JPIdleState idleState;
    
    public FSM_JPMoveState moveState;

    public FSM_JPDieState dieState;

    public FSM_JPLightState lightState;

    public FSM_JPLightFlyState lightFlyState;

    public float posYBegin;

    public bool isDamage;
    private void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(attackState);
        attackState.parent = this;
        AddState(attackFlyState);
        attackFlyState.parent = this;
        AddState(idleState);
        idleState.parent = this;
        AddState(moveState);
        moveState.parent = this;
        AddState(dieState);
        dieState.parent = this;
        AddState(lightState);
        lightState.parent = this;
        AddState( lightFlyState);
        lightFlyState.parent = this;

    }

    // Use this for initialization
    void Start()
    {
        gunBone1 = anim.skeleton.FindBone("Gun shoot 1");
        gunBone2 = anim.skeleton.FindBone("Gun shoot 2");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        GoToState(moveState);
    }

    public override Vector3 SetRandom(int y_, ConfigLayerRecord configLayer_)
    {
        // For example, row 2 with distanceLine 1.5 gives posYBegin 3 and a spawn point of (0, 6.5,
        // 0), since y = posYBegin * 1.5 + 2.
        posYBegin = y_ * configLayer_.distanceLine;
        Vector3 pos = new Vector3(0, posYBegin * 1.5f + 2, 0);

        return pos;
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
         base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        if (timerHit >= _timeEffect)
        {
            // A light hit during moveState or attackFlyState leads to lightFlyState, and one
            // during any other state leads to lightState.
            if (CurrentState == moveState || CurrentState == attackFlyState)
            {
                GoToState(lightFlyState);
            }
            else
            {
                
                GoToState(lightState);
            }
        }
        
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage , DamageType damageType = DamageType.Normal)
    {
        
        base.OnDamage(damage, damageType); 

        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
        else
        {
            // isDamage is set on the first hit that does not kill and is never cleared here. So
            // only that hit can restart moveState, and only while the jumper is in moveState or
            // attackFlyState.
            if (isDamage == false)
            {
                isDamage = true;
               
                if (CurrentState == moveState || CurrentState == attackFlyState)
                {
                    GoToState(moveState);
                }
            }
        }  
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // LateUpdateSystem restores this saved time scale when timeFreeze reaches zero.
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
                // In the die and light states the freeze is not applied and base.LateUpdateSystem
                // is skipped. lightFlyState is frozen like any other state.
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
                // When the freeze ends, the saved time scale, isStart and the paused tween are all
                // restored together.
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
        base.AttackByBullet(prefabBullet,posShoot);
    }

    

    public override void CheckEnterGameZone()
    {
        base.CheckEnterGameZone();
    }

    
}
