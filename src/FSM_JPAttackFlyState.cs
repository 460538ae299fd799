using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPAttackFlyState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    private Vector3 posShoot1;
    private Vector3 posShoot2;
    private Transform enemyTrans;
    private float timeDamage1;
    private float timeDamage2;
    private float time1;
    private float time2;
    private float timeAttack;

    public override void OnEnter()
    {
        this.parent.dataBiding.AttackFly = true;
        this.parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;
        posShoot1 = enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0));
        posShoot2 = enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0));
        time1 = 0.16f;
        time2 = 0.33f;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        timeDamage1 += Time.fixedDeltaTime;
        timeDamage2 += Time.fixedDeltaTime;

        if (timeDamage1 >= time1)
        {
            this.parent.AttackByBullet("bullet_jumper", posShoot1);
            time1 += 0.33f;
        }

        if (timeDamage2 >= time2)
        {
            this.parent.AttackByBullet("bullet_jumper", posShoot2);
            time2 += 0.33f;
        }
        timeAttack += Time.fixedDeltaTime;
        if (timeAttack >= 1)
        {
            this.parent.GoToState(this.parent.moveState); ;
            timeAttack = 0;
            timeDamage1 = 0;
            timeDamage2 = 0;
        }
    }
    public override void OnExit()
    {
        this.parent.dataBiding.AttackFly = false;
        this.parent.isStart = false;
        base.OnExit();
    }
}

[Serializable]
public class FSM_JPAttackState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    private Vector3 posShoot1;
    private Vector3 posShoot2;
    private Transform enemyTrans;
    private float timeDamage1;
    private float timeDamage2;
    private float time1;
    private float time2;
    private float timeAttack;

    public override void OnEnter()
    {
        this.parent.dataBiding.Attack = true;
        this.parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;

        posShoot1 = enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0));
        posShoot2 = enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0));
        time1 = 0.16f;
        time2 = 0.33f;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        timeDamage1 += Time.fixedDeltaTime;
        timeDamage2 += Time.fixedDeltaTime;

        if (timeDamage1 >= time1)
        {
            this.parent.AttackByBullet("bullet_jumper", posShoot1);
            time1 += 0.33f;
        }

        if (timeDamage2 >= time2)
        {
            this.parent.AttackByBullet("bullet_jumper", posShoot2);
            time2 += 0.33f;
        }
        timeAttack += Time.fixedDeltaTime;
        if (timeAttack >= 1)
        {
            this.parent.GoToState(this.parent.idleState);
            timeAttack = 0;
            timeDamage1 = 0;
            timeDamage2 = 0;
        }
    }
    public override void OnExit()
    {
        this.parent.dataBiding.Attack = false;
        this.parent.isStart = false;
        base.OnExit();
    }
}

[Serializable]
public class FSM_JPDieState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;

        this.parent.dataBiding.Die = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.667f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(this.parent);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill(false);
        this.parent.dataBiding.Die = false;
    }
}

[Serializable]
public class FSM_JPIdleState : FSMState
{
    public JumperControl parent;

    private Transform enemyTrans;

    private float time;

    private float randMove;

    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;

        randMove += parent.config.atk_speed / 1.9f;

        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            parent.speedMove = -parent.speedMove;

        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 currentPos = enemyTrans.position;

        enemyTrans.position = Vector3.Lerp(currentPos, new Vector3(currentPos.x - parent.speedMove, currentPos.y, currentPos.z), Time.fixedDeltaTime);

        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100)
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;

        parent.CheckEnterGameZone();

        if (enemyTrans.position.x >= 5.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }
        else
        {
            time += Time.deltaTime;

            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackState);
                time = 0;
                randMove = 0;
            }
            else if (time >= randMove)
            {
                parent.GoToState(parent.idleState);
            }

            if (enemyTrans.position.x < 1.5f)
            {
                parent.speedMove = -Mathf.Abs(parent.speedMove);
            }
        }
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        this.parent.dataBiding.Idle = false;
        base.OnExit();
    }
}

[Serializable]
public class FSM_JPLightFlyState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        this.parent.dataBiding.LightFly = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0 && parent.currentHP > 0)
        {
            parent.GoToState(parent.moveState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.LightFly = false;
        parent.isStart = false;
        base.OnExit();
    }
}

[Serializable]
public class FSM_JPLightState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        this.parent.dataBiding.Light = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0)
        {
            if (parent.PreviousState != parent.lightState)
                parent.GoToState(parent.PreviousState);
            else
                parent.GoToState(parent.idleState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.Light = false;
        parent.isStart = false;
        base.OnExit();
    }
}

[Serializable]
public class FSM_JPMoveState : FSMState
{
    public JumperControl parent;

    private Transform enemyTrans;

    private float attackRange;

    private float time;

    private float randMove;

    public override void OnEnter()
    {
        this.parent.dataBiding.Move = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;

        randMove += parent.config.atk_speed / 1.9f;

        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            parent.speedMove = -parent.speedMove;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.isDamage)
        {
            parent.isStart = false;
            parent.tween = enemyTrans.DOLocalMoveY(parent.posYBegin + SingletonMono<ScenceConfig>.instance.posInitMonster.position.y, 2 / parent.config.speed).OnComplete(() =>
            {
                parent.isFly = false;
                parent.audioSource.Stop();
                parent.GoToState(parent.idleState);
            });
        }
        base.OnEnter();

    }

    public override void OnFixedUpdate()
    {
        var currentPos = this.parent.transform.position;

        enemyTrans.position = Vector3.Lerp(currentPos, new Vector3(currentPos.x - parent.speedMove, currentPos.y, currentPos.z), Time.fixedDeltaTime);

        parent.CheckEnterGameZone();

        if (enemyTrans.position.x >= 5.5f)
        {
            parent.speedMove = Mathf.Abs(parent.speedMove);
            return;
        }
        else
        {
            time += Time.fixedDeltaTime;
            if (time >= parent.config.atk_speed)
            {
                parent.GoToState(parent.attackFlyState);
                time = 0;
                randMove = 0;
            }
            else if (time >= randMove)
            {
                parent.GoToState(parent.moveState);
            }

            if (enemyTrans.position.x < 1.5f)
            {
                parent.speedMove = -Mathf.Abs(parent.speedMove);
            }
        }
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.isStart = false;
        this.parent.dataBiding.Move = false;
        base.OnExit();
    }
}
