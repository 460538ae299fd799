/*
 * Runs the ganker's single shot: it plays the attack animation, waits 0.4 s, fires one bullet from
 * the gun bone, waits another 0.267 s and then returns to the move state. Both waits are tweens
 * kept in parent.tween, so OnExit can kill them and freezing can pause them.
 */
using System;
using DG.Tweening;
using Spine;
using UnityEngine;
using Spine.Unity;

[Serializable]
public class FSM_GAttackState : FSMState
{
   [SerializeField]
    public GankerControl parent;

    private Vector3 posShoot;

    private Transform enemyTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        enemyTrans = parent.transform;

        var timeCount = 0f;
        // Tweening a dummy value from 0 to 0 changes nothing and only times the 0.4 s wait, so the
        // bullet spawns in the completion callback.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.4f).OnComplete(() =>
        {
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
            parent.AttackByBullet("bullet_ganker", posShoot);

            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.267f).OnComplete(() =>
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
