/*
 * Marks the enemy dead and plays the death animation. It calls AttackByAnim first if the player's
 * x plus rangerAttack has reached targetBullet's x. After 0.767 seconds it passes the enemy to
 * DataMissionManager's SudEnemy.
 */
using System;
using DG.Tweening;
using UnityEngine;


[Serializable]
public class FSM_TDieState : FSMState
{
    [SerializeField] public TransporterControl parent;
    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if(parent.dataBiding.anim.timeScale == 0) parent.dataBiding.anim.timeScale = 1;
        // The move state requests this state under this same test.
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.AttackByAnim();
            parent.isSuicide = true;
        }
        parent.Dead();
        float timeCount = 0;
        // A throwaway local is tweened from 0 to 1 only as a 0.767 s timer; OnExit kills the
        // tween, so the callback is skipped if the state is left first.
        parent.tween = DOTween.To(()=> timeCount , x=> timeCount = x, 1, 0.767f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
        });
        base.OnEnter();
    }

   

    public override void OnExit()
    {
        if(parent.tween!=null) parent.tween.Kill();
        parent.dataBiding.Die = false;
    }
}
