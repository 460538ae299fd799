/*
 * Runs a two-gun firing burst for JumperControl and then hands control back to its move state.
 * OnEnter turns on the AttackFly animation and fixes both muzzle points in world space. Each fixed
 * step then advances two shot timers and one overall timer. The first gun fires at 0.16 s and the
 * second at 0.33 s, and each then repeats every 0.33 s. After one second the state switches to
 * parent.moveState.
 */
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

        // Sets a zero animation speed back to 1, so an animation left stopped by a freeze plays
        // again on entry.
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        enemyTrans = this.parent.transform;
        // The bone's WorldX/WorldY are skeleton-space values, and TransformPoint maps them into
        // world space through the enemy transform. Both muzzle points are fixed once per entry, so
        // later shots in the burst leave from these same points even if the enemy moves.
        posShoot1 = enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0));
        posShoot2 = enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0));
        // Half-period offset between the guns: gun 1 is due at 0.16, 0.49, 0.82 and gun 2 at 0.33,
        // 0.66, 0.99, with 0.33 s added after each shot.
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
            // OnEnter resets only time1 and time2, so clearing the accumulators here is what lets
            // the next entry's schedule start from zero.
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
