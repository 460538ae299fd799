/*
 * Controls the hider, an enemy that rises from a reserved cover position, aims its upper body at
 * the player and shoots. Settup claims a position from ScenceConfig, places the hider there and
 * starts it in the down state, after which the states move it up, aim, attack and move again.
 * Damage is ignored while it moves or ducks. A Spine UpdateLocal hook applies extraRotation to the
 * upper-body bone on every animation update.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class HiderControl : EnemyControl
{

    public Spine.Bone gunBone;
    public DataPositionHider dataPositionHider;
    public float posY;
    public HiderDataBiding dataBiding;

    public FSM_HiderAttackState attackState;

    public FSM_HiderIdleState idleState;

    public FSM_HiderDownState downState;

    public FSM_HiderDieState dieState;

    public FSM_HiderMoveState moveState; 

    [Header("Rotate Body")]
    public float extraRotation;
    private float ogrinAngle;


    Spine.Bone upperBodyBone;

    private void Awake()
    {
        isHiding = true;
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(attackState);
        attackState.parent = this;
        AddState(moveState);
        moveState.parent = this;
        AddState(idleState);
        idleState.parent = this;
        AddState(downState);
        downState.parent = this;
        AddState(dieState);
        dieState.parent = this;

    }
    // Use this for initialization
    void Start()
    {
        // Spine invokes UpdateLocal after the animation pose is applied, so the rotation set there
        // overrides the animated upper-body angle.
        anim.UpdateLocal += UpdateLocal;
        gunBone = anim.skeleton.FindBone("Gun head");
        upperBodyBone = anim.skeleton.FindBone("Upper Body");

    }

   

    public void ChangeLayerEnemy( int sortingOrder)
    {
       
        render.sortingOrder = sortingOrder;
       
    }

    

    public override void Settup(ConfigEnemyRecord config_  )
    {
        //getpos
        var dataPosition = SingletonMono<ScenceConfig>.instance.GetPosHider();
        // If no position is returned, the previously assigned dataPositionHider is kept and used
        // below.
        if (dataPosition != null)
        {
            dataPositionHider  = dataPosition;
            dataPositionHider.isHolded = true;
        }


        var posTrans = dataPositionHider.pos.position;
        // posY is the cover height: FSM_HiderMoveState treats below posY as hidden and above posY
        // + 1 as fully up.
        posY = posTrans.y;
        int sort = -9;
        SettupTransSorting(config_, posTrans, sort);
        GoToState(downState);
    }


    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 transEnemy, int order)
    {
        base.SettupTransSorting(config_, transEnemy, order);

    }

    public override void SortingOrder(int order )
    {
        render.sortingOrder = order;
    }


    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {

        // Hits count only while neither the Down nor the Move flag is set, that is in the idle,
        // attack or die states.
        if (dataBiding.Down || dataBiding.Move)
        {
            return;
        }
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
        
    }

    public override void OnDamage(float damage , DamageType damageType = DamageType.Normal)
    {
       if (dataBiding.Down || dataBiding.Move)
        {
            return;
        }
        base.OnDamage(damage,damageType);
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        } 
        else
        {
            if (isFrezee)
            {
                return;
            }
            // A hit that does not kill sends the hider into the move state, unless it is frozen.
            GoToState(moveState);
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
                // Only the die state is exempt from the freeze here; this control registers no
                // light state.
                if (CurrentState == dieState)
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

    public override void AttackByBullet(string prefabBullet, Vector3 posShoot)
    {
        base.AttackByBullet(prefabBullet, posShoot);
    }


    public override void OnDead()
    {
        // Clears the isHolded flag that Settup set when it claimed this position.
        dataPositionHider.isHolded = false;
        base.OnDead();

    }

    public void RotateBackToDefault(bool _canRotateBack)
    {
        var originalAngle = extraRotation;
        // This tween is not stored in tween, so state exits and freezing do not stop it.
        DOTween.To(() => originalAngle, x => originalAngle = x, 0, 0.7f).OnUpdate(() => {
            extraRotation = originalAngle;
        });
    }

    public void UpdateLocal(ISkeletonAnimation skeletonRenderer)
    {
      
        // The result replaces the animated bone angle each update. For example, extraRotation 30
        // with ogrinAngle 0 gives 30 degrees.
        upperBodyBone.Rotation = ogrinAngle + extraRotation;
        
    }

    public override void JumpBack(int _value)
    {
       
    }
}
