/*
 * Controls the MommyZombie enemy on top of EnemyControl with six states, adding a damage state
 * that fires each time HP drops past another fifth of maxHP. Awake wires the states, Settup sets
 * the first threshold and starts the move state, and OnDamage checks for death before damage.
 * LateUpdateSystem holds the animation, isStart and the current tween at rest until timeFreeze
 * runs out, except in the die, light and damage states.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Spine;

public class MommyZombieControl : EnemyControl, IZombie
{
    public Bone gunBone;
    /// <summary>
    /// Amount of HP lost that triggers the next damage state; it grows by maxHP/5 after each
    /// trigger.
    /// </summary>
    private float hpDamage;
    public MommyZombieDataBiding dataBiding;
    public FSM_MZAttackState attackState;
    public FSM_MZIdleState idleState;
    public FSM_MZMoveState moveState;
    public FSM_MZDieState dieState;
    public FSM_MZLightState lightState;
    public FSM_MZDamageState damageState;
    public Transform transStartLine;
    public Transform transEndLine;
    public LineRenderer lineRender;
    public GameObject impact;
    public AudioClip snarlSound;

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
        this.AddState(this.damageState);
        this.damageState.parent = this;
        this.lineRender.enabled = false;
        this.impact.SetActive(false);
        this.lineRender.sortingOrder = 19;
    }

    private void Start()
    {
        this.gunBone = this.anim.skeleton.FindBone("Shoot");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        // The first threshold is one fifth of maxHP, so with maxHP 100 the damage state first
        // fires at HP 80.
        this.hpDamage = this.maxHP / 5f;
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
        if (this.timerHit >= _timeEffect &&
            this.CurrentState != this.attackState)
        {
            this.GoToState(this.lightState);
        }
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage,
        DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // Death takes priority, and the return keeps a dying enemy from being sent to the damage
        // state.
        if (this.currentHP <= 0f && !this.isDie)
        {
            this.GoToState(this.dieState);
            return;
        }
        // Only one step per hit: a hit from 100 to 50 triggers once and moves the threshold to HP
        // 60, so the next hit, however small, triggers again because 50 is already below 60.
        if (this.currentHP <= this.maxHP - this.hpDamage)
        {
            this.GoToState(this.damageState);
            this.hpDamage += this.maxHP / 5f;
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
                // These states keep animating through a freeze, and this return also skips
                // base.LateUpdateSystem for that frame.
                if (this.CurrentState == this.dieState ||
                    this.CurrentState == this.lightState ||
                    this.CurrentState == this.damageState)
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
                // Freeze over: speed, isStart and the paused tween resume together.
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
