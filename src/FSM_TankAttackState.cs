/*
 * Plays the attack animation and fires a bullet_tank from the gun bone after 0.2835 seconds. After
 * another 0.2835 seconds it returns to the move state.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_TankAttackState : FSMState
{
    [SerializeField] public TankControl parent;
    private Vector3 posShoot;
    private Transform enemyTrans;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if(parent.dataBiding.anim.timeScale == 0) parent.dataBiding.anim.timeScale = 1;
        enemyTrans = parent.transform;
        float timeCount = 0;
        // The inner tween starts with timeCount already at 1, so it only waits; the whole sequence
        // lasts 0.567 s and is paused by TankControl while frozen.
        parent.tween = DOTween.To(()=> timeCount , x=> timeCount = x, 1, 0.2835f).OnComplete(() =>
        {
            // WorldX/WorldY are skeleton-space coordinates; TransformPoint converts them with the
            // tank's transform at the moment of firing, so the shot follows the current pose.
            posShoot = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
            parent.AttackByBullet("bullet_tank", posShoot);
            parent.tween = DOTween.To(()=> timeCount , x=> timeCount = x, 1, 0.2835f).OnComplete(() =>
            {
                parent.GoToState(parent.moveState);
            }); 
        });
        
        
        
        base.OnEnter();
    }
    
    
    
    public override void OnExit()
    {
        // Killing the tween cancels a pending shot or transition once the state is left.
        if(parent.tween!=null) parent.tween.Kill();
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
