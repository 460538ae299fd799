/*
 * Enemy controller for Zizika. Awake registers six FSM states with back-references, Start looks up
 * the "Chin" bone used as the ranged attack's muzzle, and Settup begins in moveState. It dies when
 * HP reaches zero. Freezing pauses animation and the active tween as in YololoControl, except that
 * only the die and light states keep animating. JumpBack knocks it 0.75 units to the right in a
 * short hop and then re-enters the current state.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class ZizikaControl : EnemyControl
{
    public Vector3 posShoot = Vector3.zero;
    public Bone gunBone;
    public ZizikaDataBiding dataBiding;
    public FSM_ZIdleState idleState;
    public FSM_ZMoveState moveState;
    public FSM_ZAttackState attackState;
    public FSM_ZAttackDistanceState attackDistanceState;
    public FSM_ZDieState dieState;
    public FSM_ZLightState lightState;

    public AudioClip farSound;
    public AudioClip nearSound;

    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);

        AddState(attackState);
        attackState.parent = this;

        AddState(attackDistanceState);
        attackDistanceState.parent = this;

        AddState(idleState);
        this.idleState.parent = this;

        AddState(moveState);
        this.moveState.parent = this;

        AddState(dieState);
        this.dieState.parent = this;

        AddState(lightState);
        this.lightState.parent = this;
    }

    private void Start()
    {
        // FSM_ZAttackDistanceState reads WorldX and WorldY from this bone when it fires.
        gunBone = anim.skeleton.FindBone("Chin");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        GoToState(moveState);
    }

    public override Vector3 SetRandom(int y_, ConfigLayerRecord configLayer_)
    {
        // x is left at 0 and y is set by lane as y_ * distanceLine * 2 + 1.85. For example, lane 1
        // with distanceLine 0.5 gives y 2.85.
        Vector3 posChange = new Vector3(0, y_ * configLayer_.distanceLine * 2 + 1.85f, 0);
        return posChange;
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        if (timerHit >= _timeEffect)
        {
            // The stun is entered only when timerHit has reached the effect time. Faster hits
            // still deal damage without restarting the stun.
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
        // The speed is captured before the base freeze call so that LateUpdateSystem can restore
        // it afterwards.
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
                // Only the die and light states animate through a freeze here. This return also
                // skips base.LateUpdateSystem for the frame.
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

    public override void AttackByBullet(string prefabBullet, Vector3 posShoot)
    {
        base.AttackByBullet(prefabBullet, posShoot);
    }

    public override void CheckEnterGameZone()
    {
        base.CheckEnterGameZone();
    }

    public override void JumpBack(int _value)
    {
        // isStart stays false during the hop and is set back to true once it completes.
        isStart = false;
        float jumpDistance = 0.75f;
        Transform transCurrent = transform;
        Vector3 target = new Vector3(transCurrent.position.x + jumpDistance, transCurrent.position.y, 0);
        transCurrent.DOJump(target, 0.25f, 1, 0.2f, false).SetEase(Ease.OutQuart).OnComplete(() =>
        {
            isStart = true;
            // If the hop did not end exactly on target, a follow-up DOMove lasting jumpDistance /
            // 1 = 0.75 seconds pulls the enemy there.
            if (transCurrent.position != target)
            {
                transCurrent.DOMove(target, jumpDistance / 1);
            }
            // GoToState on the current state is the same self-transition ZMoveState uses to
            // restart itself, so the state resumes from the new position. Death is excluded so
            // that Dead and SudEnemy are not repeated.
            if (CurrentState != dieState)
            {
                GoToState(CurrentState);
            }
        });
    }
}
