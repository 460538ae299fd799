/*
 * Controls an enemy that hides in a hole taken from a shared pool of spots, surfaces to shoot, and
 * drops back. Settup claims a spot through GetPosition, places the enemy there and starts it idle.
 * The attack state later raises its draw order and fires from the gun bone found in Start. Damage
 * is ignored while the idle flag is set, and any other hit that leaves it alive sends it back to
 * idle. OnDead returns the spot to the pool, and freezing pauses the animation and tween until the
 * timer runs out.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class DrainerControl : EnemyControl
{
    /// <summary>
    /// Looked up by name in Start, after Awake has set anim. The attack state converts this bone's
    /// skeleton coordinates to world space to get the shot origin.
    /// </summary>
    public Bone gunBone;
    /// <summary>
    /// The spot this enemy currently holds; it stays marked isHolded while this enemy owns it.
    /// </summary>
    public DataPositionHider dataPositionHider;
    public float posY;
    public AudioClip handupSound;
    public AudioClip openHole;
    public DrainerDataBiding dataBiding;
    public FSM_DrainerAttackState attackState;
    public FSM_DrainerIdleState idleState;
    public FSM_DrainerDieState dieState;
    public FSM_DrainerLightState lightState;
    void Awake()
    {
        isHiding = true;
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(attackState);
        attackState.parent = this;
        AddState(idleState);
        idleState.parent = this;
        AddState(lightState);
        lightState.parent = this;
        AddState(dieState);
        dieState.parent = this;
    }
    void Start()
    {
        gunBone = anim.skeleton.FindBone("Gun Shoot");
    }

    public void ChangeLayerEnemy(int sortingOrder)
    {
        render.sortingOrder = sortingOrder;
    }

    /// <summary>
    /// Does not call base.Settup; placement and sorting go through SettupTransSorting with a fixed
    /// order of -9.
    /// </summary>
    public override void Settup(ConfigEnemyRecord config_)
    {
        Vector3 posEnemy = GetPosition();
        int order = -9;
        SettupTransSorting(config_, posEnemy, order);
        GoToState(idleState);
    }

    public Vector3 GetPosition()
    {
        // If the pool returns null, the previous dataPositionHider stays in use and is not marked
        // again.
        DataPositionHider freeSpot = SingletonMono<ScenceConfig>.instance.GetPosDrainer();
        if (freeSpot != null)
        {
            dataPositionHider = freeSpot;
            dataPositionHider.isHolded = true;
        }
        Vector3 hiderPosition = dataPositionHider.pos.position;
        posY = hiderPosition.y;
        return hiderPosition;
    }

    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 posEnemy, int order)
    {
        base.SettupTransSorting(config_, posEnemy, order);
    }

    public override void SortingOrder(int order)
    {
        render.sortingOrder = order;
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        // While the idle animation flag is set the enemy counts as hidden, so hits do nothing.
        if (dataBiding.Idle)
        {
            return;
        }
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        if (timerHit >= _timeEffect)
        {            
            GoToState(lightState);
        }
        base.LightDamage(damage,_timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        if (dataBiding.Idle)
        {
            return;
        }
        base.OnDamage(damage, damageType);        
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
        else
        {
            // A frozen or stunned drainer stays in its current state. Otherwise a hit it survives
            // cuts the attack short and sends it back to idle.
            if (isFrezee || dataBiding.Light)
            {
                return;
            }
            GoToState(idleState);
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
                // In the die and light states the early return skips both the freeze and
                // base.LateUpdateSystem for this frame.
                if (CurrentState == dieState || CurrentState == lightState )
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
    public override void AttackByBullet(string prefabBullet,Vector3 posShoot)
    {
        base.AttackByBullet(prefabBullet, posShoot);
    }

    public override void OnDead()
    {
        // Frees the spot before the base death logic runs, so another drainer can claim it.
        dataPositionHider.isHolded = false;
        base.OnDead();
    }

    /// <summary>
    /// The body is empty, so calls to JumpBack have no effect on this enemy.
    /// </summary>
    public override void JumpBack(int _value)
    {
        
    }
}
