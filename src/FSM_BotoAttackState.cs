/*
 * Plays the attack clip, fires the hit through AttackByAnim after 0.6 s and returns to idle 0.233
 * s later, timing both with DOTween tweens on a local float.
 */
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class FSM_BotoAttackState : FSMState
{
    [NonSerialized]
    public BotoControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        float timeCount = 0;

        // The tween is stored on parent so a freeze can pause it and OnExit can kill it.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 2, 0.6f).OnComplete(() =>
        {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.233f).OnComplete(() =>
            {

                parent.GoToState(parent.idleState);
            });
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        // Kill(false) skips OnComplete, so leaving early cancels both the hit and the return to
        // idle.
        if (parent.tween != null)
            parent.tween.Kill(false);
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
