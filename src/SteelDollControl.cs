/*
 * Enemy controller for the steel doll. Awake wires six states and hides the laser, Start finds the
 * gun bone the beam starts from, and Settup begins in move. Damage goes to die at zero HP and to a
 * damage reaction each time HP falls another fifth; light hits stun unless the doll is attacking.
 * A freeze stops the animation and pauses the current tween until its timer ends.
 */
using DG.Tweening;
using UnityEngine;

public class SteelDollControl : EnemyControl
{
    public Spine.Bone gunBone;

    /// <summary>
    /// HP that must be lost before the next damage reaction. It starts at a fifth of maxHP and
    /// grows by a fifth per reaction.
    /// </summary>
    private float hpDamage;

    public AudioClip warningSound;

    public SteelDollDataBiding dataBiding;

    [SerializeField]
    public FSM_SDAttackState attackState;

    [SerializeField]
    public FSM_SDIdleState idleState;

    [SerializeField]
    public FSM_SDMoveState moveState;

    [SerializeField]
    public FSM_SDDieState dieState;

    [SerializeField]
    public FSM_SDLightState lightState;

    [SerializeField]
    public FSM_SDDamageState damageState;

    public Transform transStartLine, transEndLine;

    public LineRenderer lineRender;

    public GameObject impact;

    private void Awake()
    {
        anim = gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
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

        AddState(damageState);
        damageState.parent = this;

        lineRender.enabled = false;

        impact.SetActive(false);

        // Places the beam at order 19 within its sorting layer, above lower orders.
        lineRender.sortingOrder = 19;
    }

    private void Start()
    {
        // The attack state reads this bone's WorldX and WorldY to place the beam start.
        gunBone = anim.skeleton.FindBone("Gun fire");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);

        // With maxHP 100 and small hits, reactions come at HP 80, 60, 40 and 20.
        hpDamage = maxHP / 5;

        GoToState(moveState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // No stun during an attack, so light hits do not cut the beam chain short.
        if (timerHit >= _timeEffect && CurrentState != attackState)
        {
            GoToState(lightState);
        }

        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);

        if (currentHP <= 0)
        {
            if(!isDie)
            {
                GoToState(dieState);
            }
        }
        else if(currentHP <= maxHP - hpDamage)
        {
            // A single big hit that crosses two fifths still triggers one reaction and raises the
            // threshold by only one fifth.
            GoToState(damageState);

            hpDamage += maxHP / 5;
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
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
                // Die, stun and damage reactions keep animating during a freeze, and
                // base.LateUpdateSystem is skipped on those frames.
                if (CurrentState == dieState || CurrentState == lightState || CurrentState == damageState)
                    return;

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
                // Restores the speed saved in OnFreeze and resumes the paused tween, such as a
                // step of the laser chain.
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
