/*
 * Plays the mouth attack with mouthSound as the attack sound. It fires AttackByAnim after 0.567 s
 * and goes back to idle 0.2 s later.
 */
using UnityEngine;
using System;

[Serializable]
public class FSM_DDZMouthState : FSMState
{
    [NonSerialized]
    public DaddyZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Mouth = true;
        parent.attackSound = parent.mouthSound;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        float timeCount = 0;
        parent.tween = DG.Tweening.DOTween.To(() => timeCount, x => timeCount = x, 1, 0.567f).OnComplete(() =>
         {
             parent.AttackByAnim();
             parent.tween = DG.Tweening.DOTween.To(() => timeCount, x => timeCount = x, 1, 0.2f).OnComplete(() =>
             {

                 parent.GoToState(parent.idleState);
             });
         });    

        base.OnEnter();
    }

    public override void OnExit()
    {
        // Kill(false) skips OnComplete, so an early exit drops the hit and the idle switch.
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.dataBiding.Mouth = false;
        base.OnExit();
    }
}
