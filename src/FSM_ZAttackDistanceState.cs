/*
 * Ranged attack state for a ZizikaControl. It selects farSound as the attack sound, waits 0.533
 * seconds, and then fires a "bullet_zizika" projectile from the gun bone. After a further 0.3
 * seconds it returns to moveState. The second tween starts from a counter already at 1, so it acts
 * only as a delay.
 */
using DG.Tweening;
using System;
using UnityEngine;
[Serializable]
public class FSM_ZAttackDistanceState : FSMState
{
    [SerializeField]
    public ZizikaControl parent;
    Vector3 posShoot;
    Transform enemyTrans = null;
    public override void OnEnter()
    {
        parent.dataBiding.AttackDistance = true;
        parent.attackSound = parent.farSound;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;
        float timeCount = 0;

        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.533f).OnComplete(() =>
         {
             // gunBone's WorldX and WorldY are in skeleton space. TransformPoint turns them into a
             // world position at the moment of firing, so the shot follows the current animation
             // pose.
             posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
             parent.AttackByBullet("bullet_zizika", posShoot);
             parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.3f).OnComplete(() =>
             {
                 parent.GoToState(parent.moveState);
             });
         });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.AttackDistance = false;
        base.OnExit();
    }
}
