/*
 * Controls the MeatRoller enemy on top of EnemyControl. Awake registers its five states and points
 * each one at this object, Settup starts it moving, and damage routes it to the light or die
 * state. A freeze timer in LateUpdateSystem stops the animation, clears isStart and pauses the
 * current tween, then restores all three when it runs out. The gun bone found in Start gives the
 * beam origin for the attack state.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Spine;

public class MeatRollerControl : EnemyControl
{
    public Bone gunBone;
    public MeatRollerDataBiding dataBiding;
    public FSM_MRAttackState attackState;
    public FSM_MRIdleState idleState;
    public FSM_MRMoveState moveState;
    public FSM_MRDieState dieState;
    public FSM_MRLightState lightState;
    public Transform transStartLine;
    public Transform transEndLine;
    public LineRenderer lineRender;
    public GameObject impactStart;
    public GameObject impactEnd;

    /// <summary>
    /// Every state reads parent in OnEnter, so this wiring has to happen before any GoToState.
    /// </summary>
    private void Awake()
    {
        this.anim = base.gameObject.GetComponent<SkeletonAnimation>();
        this.dataBiding.SetupAnim(this.anim);
        this.AddState(this.attackState);
        this.attackState.parent = this;
        this.AddState(this.idleState);
        this.idleState.parent = this;
        this.AddState(this.moveState);
        this.moveState.parent = this;
        this.AddState(this.dieState);
        this.dieState.parent = this;
        this.AddState(this.lightState);
        this.lightState.parent = this;
        this.lineRender.enabled = false;
        this.impactStart.SetActive(false);
        this.impactEnd.SetActive(false);
        this.lineRender.sortingOrder = 19;
    }

    private void Start()
    {
        // Looked up in Start, after Awake has fetched the skeleton; the attack reads it only after
        // its 1-second charge.
        this.gunBone = this.anim.skeleton.FindBone("Shoot");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        
        this.GoToState(this.moveState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody,
        bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // Light interrupts only when timerHit has reached the effect time and the enemy is not
        // attacking; the base damage is applied either way.
        if (this.timerHit >= _timeEffect && this.CurrentState != this.attackState)
        {
            this.GoToState(this.lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // isDie keeps a second lethal hit from entering the die state again.
        if (this.currentHP <= 0f && !this.isDie)
        {
            this.GoToState(this.dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // Saved before the base call so the speed from before the freeze can be restored later.
        this.tempTimeScale = this.dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        this.isFrezee = true;
    }

    public override void LateUpdateSystem()
    {
        if (this.isFrezee)
        {
            this.timeFreeze -= Time.deltaTime;
            if (this.timeFreeze > 0f)
            {
                // Die and light keep animating through a freeze; this return also skips
                // base.LateUpdateSystem for that frame.
                if (this.CurrentState == this.dieState ||
                    this.CurrentState == this.lightState)
                {
                    return;
                }
                if (this.dataBiding.anim.timeScale != 0f)
                {
                    this.dataBiding.anim.timeScale = 0f;
                }
                if (this.isStart)
                {
                    this.isStart = false;
                }
                if (this.tween != null)
                {
                    this.tween.Pause();
                }
            }
            else
            {
                // The timer has run out, for example a timeFreeze of 2 after about 2 s of frames,
                // so speed, isStart and the tween resume together.
                this.dataBiding.anim.timeScale = this.tempTimeScale;
                this.isStart = true;
                this.isFrezee = false;
                if (this.tween != null)
                {
                    this.tween.Play();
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
