/*
 * Runs one enemy type as a state machine of five serializable states (move, idle, attack, light
 * and die). Each state holds a back-reference to the controller and selects its animation by
 * setting a matching flag on dataBiding. Awake registers the states, Settup enters move, and
 * damage handlers route into the light or die state. The states share the controller's tween, anim
 * timeScale and isStart flag. Timed attack and death sequences run as DOTween tweens stored in
 * parent.tween, which LateUpdateSystem pauses during a freeze and resumes when it ends.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class DancingZombieControl : EnemyControl, IZombie
{
    public DancingZombieDataBiding dataBiding;
    public FSM_DaZAttackState attackState;
    public FSM_DaZIdleState idleState;
    public FSM_DaZMoveState moveState;
    public FSM_DaZDieState dieState;
    public FSM_DaZLightState lightState;

    /// <summary>
    /// Hands the Spine animation to dataBiding before any state runs, then registers each state and
    /// sets its parent; parent is NonSerialized, so it is null until this wiring happens.
    /// </summary>
    void Awake()
    {
        anim = gameObject.GetComponent<SkeletonAnimation>();
        dataBiding.SetupAnim(anim);
        AddState(idleState);
        idleState.parent = this;
        AddState(attackState);
        attackState.parent = this;
        AddState(dieState);
        dieState.parent = this;
        AddState(lightState);
        lightState.parent = this;
        AddState(moveState);
        moveState.parent = this;
    }

    /// <summary>
    /// Base setup runs before the first transition; this enemy starts in the move state.
    /// </summary>
    public override void Settup(ConfigEnemyRecord config_)
    {
        base.Settup(config_);
        GoToState(moveState);
    }

    public override void OnApplyDamage(float damage, BodyType typeBody,bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        // The light state is entered only once timerHit has reached _timeEffect, judged on
        // timerHit's value from before base.LightDamage runs.
        if(timerHit>= _timeEffect)
        GoToState(lightState);
        base.LightDamage(damage, _timeEffect);
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
        base.OnDamage(damage, damageType);
        // The isDie test keeps further lethal hits from re-entering the die state, whose OnEnter
        // sets isDie.
        if (currentHP <= 0 && !isDie)
        {
            GoToState(dieState);
        }
    }

    public override void OnFreeze(float timeFreeze_)
    {
        // Saves the animation speed before base.OnFreeze so LateUpdateSystem can restore it when
        // the countdown ends.
        tempTimeScale = dataBiding.anim.timeScale;
        base.OnFreeze(timeFreeze_);
        isFrezee = true;
    }

    /// <summary>
    /// While frozen, timeFreeze is counted down every frame and the animation and tween are held;
    /// on the first frame it reaches 0 or below, the saved timeScale, isStart and the tween are
    /// restored. A 2-second freeze at 60 fps holds for about 120 frames.
    /// </summary>
    public override void LateUpdateSystem()
    {
        if (isFrezee)
        {
            timeFreeze -= Time.deltaTime;
            if (timeFreeze > 0)
            {
                // Dying and stunned enemies keep animating during a freeze; this return also skips
                // base.LateUpdateSystem for that frame, after the countdown has already run.
                if (CurrentState == dieState || CurrentState == lightState)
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

    public override void JumpBack(int _value)
    {
        // Knock-back is ignored while this component is disabled.
        if (enabled)
            base.JumpBack(_value);
    }
}

/// <summary>
/// Uses two chained tweens as timers. After 0.533 s it calls AttackByAnim, and after another 0.3 s
/// it returns to idle. The tweened timeCount is never read. The tweens live in parent.tween so a
/// freeze can pause them and OnExit can kill them.
/// </summary>
[System.Serializable]
public class FSM_DaZAttackState : FSMState
{
    [System.NonSerialized]
    public DancingZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        // A freeze may have left timeScale at 0; forcing 1 lets the attack animation play.
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x)
        {
            timeCount = x;
        }, 1f, 0.533f).OnComplete(() =>
        {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, delegate (float x)
            {
                timeCount = x;
            }, 1f, 0.3f).OnComplete(() =>
            {
                parent.GoToState(parent.idleState);
            });
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        // Killing without completion stops a pending callback from hitting or switching state
        // after something such as a light hit has already moved the enemy out of attack.
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
/// <summary>
/// Marks the enemy dead and calls Dead. After a 0.733 s tween it reports the enemy to
/// DataMissionManager through SudEnemy.
/// </summary>
[System.Serializable]
public class FSM_DaZDieState : FSMState
{
    [System.NonSerialized]
    public DancingZombieControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, delegate (float x)
        {
            timeCount = x;
        }, 1f, 0.733f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill();
        parent.dataBiding.Die = false;
    }

}
/// <summary>
/// time belongs to the state object, so it carries over between visits and is reset only when an
/// attack is triggered. While targetBullet is within rangerAttack of the player on x, the state
/// waits config.atk_speed seconds, then attacks; otherwise it goes back to move.
/// </summary>
[System.Serializable]
public class FSM_DaZIdleState : FSMState
{
    [System.NonSerialized]
    public DancingZombieControl parent;
    float time;
    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            time += Time.deltaTime;
            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackState);
                time = 0;
            }
        }
        else
        {
            parent.GoToState(parent.moveState);
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
/// <summary>
/// Counts timeEffect down each frame, then returns to the state active before the stun, or to move
/// if that state was light itself. Nothing happens here once currentHP is 0 or below.
/// </summary>
[System.Serializable]
public class FSM_DaZLightState : FSMState
{
    [System.NonSerialized]
    public DancingZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Light = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        base.OnEnter();

    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0 && parent.currentHP > 0)
        {
            if (parent.PreviousState != parent.lightState)
            {
                parent.GoToState(parent.PreviousState);
            }
            else
                parent.GoToState(parent.moveState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.Light = false;
        parent.isStart = false;
        base.OnExit();
    }
}
/// <summary>
/// enemyTrans and the entry timeScale are cached on entry and used by every fixed step.
/// </summary>
[System.Serializable]
public class FSM_DaZMoveState : FSMState
{
    [System.NonSerialized]
    public DancingZombieControl parent;
    Transform enemyTrans;
    float tempTimeScale;
    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        // The move sound loops only while in this state; OnExit turns looping off.
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        enemyTrans = parent.transform;
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 currentPosition = enemyTrans.position;
        // Lerping by fixedDeltaTime toward a point speedMove units left moves speedMove ×
        // fixedDeltaTime per step: speedMove 2 with a 0.02 s step moves 0.04 units.
        enemyTrans.position = Vector3.Lerp(currentPosition,
            new Vector3(currentPosition.x - parent.speedMove,
            currentPosition.y, currentPosition.z), Time.fixedDeltaTime);

        // The slow offset is taken from the timeScale captured on entry, not from the current
        // value, so repeated steps do not compound it.
        if(parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow/100)
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
        }

        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.attackState);
        }
        // Called every fixed step while moving.
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();

    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        // Adds back the slow offset that OnFixedUpdate subtracted before handing over to the next
        // state.
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
