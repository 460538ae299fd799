/*
 * Raises the drainer out of its hole and shoots. The attack animation starts at quarter speed.
 * After 0.7 seconds the drainer is drawn above its spot and the hand-up sound plays. After another
 * 2.1 seconds the animation returns to full speed and a bullet leaves the gun bone, and 0.467
 * seconds later the drainer goes back to idle. Each step is a tween used only as a timer and
 * stored in parent.tween, so OnExit can cancel whichever one is pending.
 */
using System;
using DG.Tweening;
using Spine;
using UnityEngine;

[System.Serializable]
public class FSM_DrainerAttackState : FSMState
{
    [SerializeField] public DrainerControl parent;
    Vector3 posShoot;
    Transform enemyTrans;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        parent.dataBiding.anim.timeScale = 0.25f;
        // Clearing isHiding marks the drainer as exposed for the whole attack.
        parent.isHiding = false;
        enemyTrans = parent.transform;
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.7f)
            .OnComplete(() =>
            {
                // With spot id 3, the drainer gets order 4 and the spot gets 3, so the drainer
                // draws in front of its hole.
                parent.ChangeLayerEnemy(parent.dataPositionHider.id + 1);
                parent.dataPositionHider.render.sortingOrder = parent.dataPositionHider.id;
                parent.PlaySound(parent.handupSound);


                parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 2.1f).OnComplete(() =>
                {                  
                    parent.dataBiding.anim.timeScale = 1f;
                    // The bone's WorldX and WorldY are in skeleton space, and TransformPoint turns
                    // them into a world position for the shot.
                    posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
                    parent.AttackByBullet("bullet_drainer", posShoot);
                    parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.467f).OnComplete(() =>
                    {
                        parent.GoToState(parent.idleState);
                    });
                });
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
        // Restores full speed even when the attack is cut off during the quarter-speed phase.
        parent.dataBiding.anim.timeScale = 1f;
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
