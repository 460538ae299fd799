/*
 * Enemy controller for the long mouth. Awake wires in five states, and Settup starts it in
 * moveState. Start looks up the gun bone that the attack state reads when it fires. Damage
 * handling matches the little kid: a long enough timerHit sends a light hit to lightState, and
 * lethal damage goes to dieState once. The freeze logic in LateUpdateSystem zeroes animation speed
 * and pauses only tween, then restores both when timeFreeze runs out.
 */
using DG.Tweening;
using UnityEngine;
using Spine;
using Spine.Unity;


public class LongMouthControl : EnemyControl
{
    public Bone gunBone;
    public LongMouthDataBiding dataBiding;
    public FSM_LMAttackState attackState;
    public FSM_LMIdleState idleState;
    public FSM_LMMoveState moveState;
    public FSM_LMDieState dieState;
    public FSM_LMLightState lightState;
    void Awake()
    {
        // One SkeletonAnimation is shared by this controller and dataBiding.
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);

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
    }

    void Start()
    {
        // Start runs after Awake, once the skeleton exists. FindBone returns null if no bone named
        // Gunfire exists, and FSM_LMAttackState reads gunBone's WorldX/WorldY.
        gunBone = anim.skeleton.FindBone("Gunfire");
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
        if (timerHit >= _timeEffect)
        {
            GoToState(this.lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }
    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);

        // isDie guards against entering dieState again on later hits.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(this.dieState);
        }
    }
    public override void OnFreeze(float timeFreeze_)
    {
        // Saved before the base call, so the restore below uses the speed from before the freeze.
        tempTimeScale = dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        isFrezee = true;
    }
    public override void LateUpdateSystem()
    {
        if (isFrezee == true)
        {

            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0)
            {
                // In the die or light state the freeze pauses nothing, but timeFreeze still counts
                // down, and base.LateUpdateSystem is skipped for that frame.
                if (this.CurrentState == this.dieState || this.CurrentState == this.lightState)
                {
                    return;
                }
                if (dataBiding.anim.timeScale != 0)
                {
                    dataBiding.anim.timeScale = 0;
                }
                if (isStart == true)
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
                // Restores the saved speed and resumes the paused tween.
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
    public override void CheckEnterGameZone()
    {
        base.CheckEnterGameZone();
    }
}
