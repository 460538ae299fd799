/*
 * Ends a Biker in its headup-death. If the target is within attack range when the state starts,
 * the Biker hits it through AttackByAnim and is flagged isSuicide. It then calls Dead, and after
 * 0.867 seconds it is passed to DataMissionManager.SudEnemy.
 */
using System;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_BikerHeadupDieState : FSMState
{
    [SerializeField] public BikerControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Headupdie = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;

        // Example: player x 0 plus rangerAttack 5 reaches a target at x 4.8, so the hit lands.
        if (parent.playerTrans.position.x +parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.AttackByAnim();
            // isSuicide is set before parent.Dead() runs, so it is already in place for that call.
            parent.isSuicide = true;
        }

        parent.Dead();

        float timeCount = 0;
        parent.tween = DOTween.To(()=> timeCount, x => timeCount = x, 1, 0.867f).OnComplete(()=>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        
        if (parent.tween != null)
            parent.tween.Kill();
      
        parent.dataBiding.Headupdie = false;
    }
}
