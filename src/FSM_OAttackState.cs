/*
 * Plays the ranged attack of an OctopussyControl. It selects rangerSound, waits 0.5 s, fires one
 * bullet_octopussy from the gun bone, then after another 0.5 s returns to the move state. Both
 * delays are DOTween timers held in parent.tween, so OnExit can kill whichever one is pending.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class FSM_OAttackState : FSMState
{
    [SerializeField] public OctopussyControl parent;

    private Vector3 posShoot;
    private Transform enemyTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        parent.attackSound = parent.rangerSound;
        enemyTrans = parent.transform;
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1.0f, 0.5f)
            .OnComplete(() =>
            {
                // The bone position is read at fire time, after 0.5 s of the attack animation, and
                // the enemy transform converts it from skeleton space to world space.
                posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
                parent.AttackByBullet("bullet_octopussy", posShoot);
                parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0.0f, 0.5f)
                    .OnComplete(() =>
                    {
                        parent.GoToState(parent.moveState);
                    }
                );
            }
        );
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
