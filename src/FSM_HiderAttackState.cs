/*
 * Fires the hider's shot: after 0.2 s it spawns a bullet at the gun bone. It then tweens
 * parent.extraRotation back to 0 over 0.467 s to lower the aimed upper body, and finally hands
 * over to the move state. isHiding is false for the whole attack.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_HiderAttackState : FSMState
{
   [SerializeField]
    public HiderControl parent;

    private Vector3 posShoot;

    private Transform enemyTrans;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        parent.isHiding = false;

        enemyTrans = parent.transform;
        var timeCount = 0f;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.2f).OnComplete(() =>
        {
           
            // The gun bone's WorldX/WorldY are in skeleton space, so TransformPoint through the
            // enemy transform turns them into a world spawn point.
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY,0));
            parent.AttackByBullet("bullet_hider", posShoot);


            var originalAngle = parent.extraRotation;
            parent.tween = DOTween.To(() => originalAngle, x => originalAngle = x, 0, 0.467f).OnUpdate(() =>
            {
                parent.extraRotation = originalAngle;
            }).OnComplete(() =>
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

        parent.dataBiding.Attack = false;
        base.OnExit();

    }

}
