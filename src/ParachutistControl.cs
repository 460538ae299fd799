/*
 * Controls a parachuting enemy. It spawns distanceDown above its lane, starts in the idle state
 * and drifts down in a coroutine until it has fallen distanceDown, then switches to the change
 * state. Awake registers five states with this as parent and finds the Gun_head bone. Settup
 * caches the transform before starting ParaDown, which reads it. Freeze handling mirrors
 * OctopussyControl without an impact state, and entry into the game zone is judged by height.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class ParachutistControl : EnemyControl
{
    public Bone gunBone;
    public float distanceDown;
    public Transform enemyTrans;

    public ParachutistDataBiding dataBiding;
    //-----------------------------
    public FSM_ParaAttackState attackState;
    public FSM_ParaIdleState idleState;
    public FSM_ParaDieState dieState;
    public FSM_ParaChangeState changeState;
    public FSM_ParaLightState lightState;

    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        //---------------------------------
        AddState(attackState);
        attackState.parent = this;

        AddState(idleState);
        idleState.parent = this;

        AddState(dieState);
        dieState.parent = this;

        AddState(changeState);
        changeState.parent = this;

        AddState(lightState);
        lightState.parent = this;

        // SetRandom adds this height to the lane y and ParaDown falls by the same amount, so the
        // enemy lands at y_ × distanceLine.
        distanceDown = 7.6f;
        gunBone = anim.skeleton.FindBone("Gun_head");
    }

    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        enemyTrans = transform;
        GoToState(idleState);
        StopCoroutine(ParaDown());
        StartCoroutine(ParaDown());
    }

    private IEnumerator ParaDown()
        {
        float timeDelta = 0.02f;
        float landingY = enemyTrans.position.y - distanceDown;
        float drift = UnityEngine.Random.Range(0.1f, 0.3f);

        // The loop runs only while isChange is false, and this method never clears it.
        while (!isChange)
        {
            yield return new WaitForSeconds(timeDelta);
            // A nonzero timeFreeze adds that many seconds of pause to each step, which stalls the
            // fall during a freeze.
            yield return new WaitForSeconds(timeFreeze);
            Vector3 posEnemy= enemyTrans.position;
            // With t = 0.02, each step covers 2% of the offset: at speedMove 1 that is 0.02 down
            // and 0.002 to 0.006 to the right. A 7.6 unit fall therefore takes at least 380 steps,
            // about 7.6 s or more.
            enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x + drift, posEnemy.y - speedMove, posEnemy.z), timeDelta);
            if (enemyTrans.position.y <= landingY)
            {
                GoToState(changeState);
                isChange = true;
                yield return null;
            }
        }         
    }

    public override Vector3 SetRandom(int y_,ConfigLayerRecord configLayer_)
    {
        Vector3 nextPos = new Vector3(UnityEngine.Random.Range(-8.5f, -4.5f),
            y_ * configLayer_.distanceLine + distanceDown, 0);
        return nextPos;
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
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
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
        if(isFrezee)
        {
            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0)
            {
                // Die and light keep animating while frozen, and the return also skips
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

    public override void CheckEnterGameZone()
    {
        if (!isEnterGameZone)
        {
            // The zone counts as entered once the enemy is less than 3 units above enterGameZone.
            // This is checked only while isEnterGameZone is false.
            if (transform.position.y < enterGameZone.position.y + 3)
            {
                EnterGameZone();
            }
        }
    }
}
