/*
 * Runs a shielded enemy as two sets of states. Shield variants run until HP first drops to half or
 * below, and plain variants run after that. Settup starts in shield idle. OnDamage enters the
 * shield-break state once, and that state hands over to the plain idle after one second and raises
 * speedMove by half on its first exit. Light hits choose the shield or plain stun by current HP,
 * and the die state picks its animation flag from shieldDown. All states share parent.tween for
 * timed sequences, which LateUpdateSystem pauses and resumes together with the animation speed
 * during a freeze.
 */
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class DefenderControl : EnemyControl {
    /// <summary>
    /// Set once, in OnDamage, when the shield breaks. It selects the die state's animation flag and
    /// stops the shield stun from returning to a shield state.
    /// </summary>
    public bool shieldDown;
    public AudioClip shieldSound;
    public DefenderDataBiding dataBiding;

    public FSM_DFIdleState idleState;
    public FSM_DFAttackState attackState;
    public FSM_DFMoveState moveState;
    public FSM_DFDieState dieState;
    public FSM_DFLightState lightState;

    public FSM_DFShieldIdleState idleShieldState;
    public FSM_DFShieldAttackState attackShieldState;
    public FSM_DFShieldMoveState moveShieldState;
    public FSM_DFShieldDieState dieShieldState;
    public FSM_DFShieldLightState lightShieldState;

    /// <summary>
    /// Registers the plain and shield states alike and sets each parent before any can run.
    /// </summary>
    void Awake() {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(idleState);
        idleState.parent = this;
        AddState(attackState);
        attackState.parent = this;
        AddState(moveState);
        moveState.parent = this;
        AddState(dieState);
        dieState.parent = this;
        AddState(lightState);
        lightState.parent = this;

        AddState(idleShieldState);
        idleShieldState.parent = this;
        AddState(attackShieldState);
        attackShieldState.parent = this;
        AddState(moveShieldState);
        moveShieldState.parent = this;
        AddState(dieShieldState);
        dieShieldState.parent = this;
        AddState(lightShieldState);
        lightShieldState.parent = this;
    }

    /// <summary>
    /// Unlike other enemies, this one starts in the shield idle state rather than moving.
    /// </summary>
    public override void Settup(ConfigEnemyRecord config_) {
        base.Settup(config_);
        GoToState(idleShieldState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody,bool _canHeadshot, DamageType _damageType = DamageType.Normal) {
       
        base.OnApplyDamage(damage, typeBody, _canHeadshot,_damageType);
    }

    /// <summary>
    /// HP is read before base.LightDamage runs. With maxHP 100, a hit at HP 60 enters the shield
    /// stun and a hit at HP 40 enters the plain stun; at 0 HP no stun state is entered.
    /// </summary>
    public override void LightDamage(float damage, float _timeEffect) {
        
            if (timerHit >= _timeEffect)
            {
                if (currentHP > maxHP/2)
                    GoToState(lightShieldState);
                else if(currentHP>0)
                   GoToState(lightState);
            }
        
        base.LightDamage(damage,_timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        
        base.OnDamage(damage, damageType);
        // shieldDown makes the break happen only once. With maxHP 100, a hit taking HP from 60 to
        // 45 plays shieldSound and enters the shield-break state. A hit taking it from 60 straight
        // to 0 fails currentHP > 0 and goes directly to the die state, where shieldDown is still
        // false, so DieIsShield is used.
        if(!shieldDown && currentHP <= maxHP/2 && currentHP>0)
        {
            PlaySound(shieldSound);
            GoToState(dieShieldState);
            shieldDown = true;
        }
        // The isDie test stops repeated lethal hits from re-entering the die state.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // Saves the animation speed so the end of the freeze can restore it.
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
                // Both stun states, the death state and the shield-break state keep animating
                // during a freeze; returning here also skips base.LateUpdateSystem for that frame.
                if (CurrentState == dieState || CurrentState == lightState
                    || CurrentState == lightShieldState || CurrentState == dieShieldState)
                    return;
                if (dataBiding.anim.timeScale != 0)
                    dataBiding.anim.timeScale = 0;
                if (isStart)
                    isStart = false;
                if (tween != null)
                    tween.Pause();
            }
            else
            {
                // Restores the saved speed on the first frame timeFreeze reaches 0 or below, then
                // resumes any paused tween.
                dataBiding.anim.timeScale = tempTimeScale;
                isStart = true;
                isFrezee = false;
                if (tween != null)
                    tween.Play();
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

/// <summary>
/// The first tween lasts 0.3 s; its value, counted to 2, is never read. After it, AttackByAnim
/// fires, and 0.367 s later the state returns to plain idle.
/// </summary>
[System.Serializable]
public class FSM_DFAttackState : FSMState {
    [SerializeField]
    public DefenderControl parent;

    public override void OnEnter() {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x) {
            timeCount = x;
        }, 2f, 0.3f).OnComplete(() => {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, delegate (float x) {
                timeCount = x;
            }, 1f, 0.367f).OnComplete(()=> {
                parent.GoToState(parent.idleState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit() {
        // Killing without completion keeps a pending hit or transition from running after the
        // state has been left.
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}

/// <summary>
/// Chooses DieIsShield when death comes before the shield broke and Die otherwise; OnExit clears
/// whichever flag the same test selects. After 1 s the enemy is reported through SudEnemy.
/// </summary>
[System.Serializable]
public class FSM_DFDieState : FSMState {
    [SerializeField]
    public DefenderControl parent;

    public override void OnEnter() {
        parent.isDie = true;
        if(!parent.shieldDown)
        parent.dataBiding.DieIsShield = true;
        else
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }

        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x) {
            timeCount = x;
        }, 1f, 1f).OnComplete(() => {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
        });
        base.OnEnter();
    }

    public override void OnExit() {
        if (parent.tween != null)
            parent.tween.Kill();
        if (!parent.shieldDown)
            parent.dataBiding.DieIsShield = false;
        else
            parent.dataBiding.Die = false;
    }

}

/// <summary>
/// time persists on the state object and resets only when an attack starts. In range, the state
/// attacks after config.atk_speed seconds; out of range, it moves.
/// </summary>
[System.Serializable]
public class FSM_DFIdleState : FSMState {
    [SerializeField]
    public DefenderControl parent;
    float time;
    public override void OnEnter() {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();
    }

    public override void OnUpdate() {
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x) {
            time += Time.deltaTime;
            if (time >= parent.config.atk_speed) {
                parent.GoToState(parent.attackState);
                time = 0;
            }
        } else {
            parent.GoToState(parent.moveState);
        }

        base.OnUpdate();
    }

    public override void OnExit() {
        parent.isStart = false;
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}

/// <summary>
/// Counts timeEffect down and then returns to the previous state, or to move if that was this
/// state; it stays while currentHP is 0 or below.
/// </summary>
[System.Serializable]
public class FSM_DFLightState : FSMState {
    [SerializeField]
    public DefenderControl parent;

    public override void OnEnter() {
        parent.dataBiding.Light = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();

    }

    public override void OnUpdate() {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0 && parent.currentHP > 0) {
            if (parent.PreviousState != parent.lightState) 
            {
                parent.GoToState(parent.PreviousState);
            }
            else
                parent.GoToState(parent.moveState);
        }
        base.OnUpdate();
    }

    public override void OnExit() {
        parent.dataBiding.Light = false;
        parent.isStart = false;
        base.OnExit();
    }
}

/// <summary>
/// Caches the transform and entry timeScale that each fixed step uses for movement and slow.
/// </summary>
[System.Serializable]
public class FSM_DFMoveState : FSMState {
    [SerializeField]
    public DefenderControl parent;
    Transform enemyTrans;
    float tempTimeScale;
    public override void OnEnter() {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }

        enemyTrans = parent.transform;
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate() {

        Vector3 currentPosition = enemyTrans.position;
        // Each step moves speedMove × fixedDeltaTime left: speedMove 3 with a 0.02 s step moves
        // 0.06 units.
        enemyTrans.position = Vector3.Lerp(currentPosition,
            new Vector3(currentPosition.x - parent.speedMove,
            currentPosition.y, currentPosition.z), Time.fixedDeltaTime);

        // The slow offset is measured from the entry timeScale so it does not compound across
        // steps.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100) {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
        }

        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x) {
            parent.GoToState(parent.attackState);
        }
        base.OnFixedUpdate();

    }

    public override void OnExit() {
        // Adds back the slow offset taken in OnFixedUpdate before the next state runs.
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }

}

/// <summary>
/// Same timing as the plain attack (0.3 s, hit, 0.367 s), but it returns to the shield idle.
/// </summary>
[System.Serializable]
public class FSM_DFShieldAttackState : FSMState {
    [SerializeField]
    public DefenderControl parent;

    public override void OnEnter() {
        parent.dataBiding.AttackShield = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x) {
            timeCount = x;
        }, 2f, 0.3f).OnComplete(() => {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, delegate (float x) {
                timeCount = x;
            }, 1f, 0.367f).OnComplete(() => {
                parent.GoToState(parent.idleShieldState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit() {
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.dataBiding.AttackShield = false;
        base.OnExit();
    }
}

/// <summary>
/// Plays the shield-break animation for 1 s and then moves to the plain idle, which from then on
/// drives the enemy through the plain states.
/// </summary>
[System.Serializable]
public class FSM_DFShieldDieState : FSMState
{
    [SerializeField]
    public DefenderControl parent;
    /// <summary>
    /// Ensures the speed boost below is applied on the first exit only.
    /// </summary>
    bool isSet = false;
    public override void OnEnter()
    {
       
        parent.dataBiding.DieShield = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x)
        {
            timeCount = x;
        }, 1f, 1f).OnComplete(() =>
        {
           parent.GoToState(parent.idleState);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        // The first exit multiplies speedMove by 1.5, so 2 becomes 3. This holds even if the exit
        // is triggered by something other than the tween.
        if (!isSet)
        {
            parent.speedMove *= 1.5f;
            isSet = true;
        }
        
        if (parent.tween != null)
            parent.tween.Kill();
        parent.dataBiding.DieShield = false;
        base.OnExit();
    }
}

/// <summary>
/// Like the plain idle, but transitions stay within the shield set: attack goes to
/// attackShieldState and out-of-range goes to moveShieldState.
/// </summary>
[System.Serializable]
public class FSM_DFShieldIdleState : FSMState {
    [SerializeField]
    public DefenderControl parent;
    float time;
    public override void OnEnter() {
        parent.dataBiding.IdleShield = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();
    }

    public override void OnUpdate() {
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x) {
            time += Time.deltaTime;
            if (time >= parent.config.atk_speed) {
                parent.GoToState(parent.attackShieldState);
                time = 0;
            }
        } else {
            parent.GoToState(parent.moveShieldState);
        }

        base.OnUpdate();
    }

    public override void OnExit() {
        parent.isStart = false;
        parent.dataBiding.IdleShield = false;
        base.OnExit();
    }
}

/// <summary>
/// Shield-side stun, entered from LightDamage while HP is above half.
/// </summary>
[System.Serializable]
public class FSM_DFShieldLightState : FSMState {
    [SerializeField]
    public DefenderControl parent;

    public override void OnEnter() {
        parent.dataBiding.LightShield = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0) {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();

    }

    public override void OnUpdate() {
        parent.timeEffect -= Time.deltaTime;
        // Once the shield has broken, this state does not return to the previous shield state even
        // after timeEffect runs out.
        if (parent.timeEffect <= 0 && !parent.shieldDown) {
            if (parent.PreviousState != parent.lightShieldState) {
                parent.GoToState(parent.PreviousState);
            }
            else
                parent.GoToState(parent.moveShieldState);
        }
        base.OnUpdate();
    }

    public override void OnExit() {
        parent.dataBiding.LightShield = false;
        parent.isStart = false;
        base.OnExit();
    }
}
