/*
 * Plays one attack. After 0.9 seconds of a dummy tween the hit is applied through AttackByAnim,
 * and 0.2 seconds later the enemy returns to idle.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_BCAttackState : FSMState
{
    [NonSerialized]
    public BigChickenControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 2, 0.9f).OnComplete(delegate()
        {
            parent.AttackByAnim();

            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.2f).OnComplete(delegate()
            {
                parent.GoToState(parent.idleState);
            });
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        // Kill(false) drops the tween without firing OnComplete, so leaving early, for example
        // into the die state, cancels a pending hit.
        if (parent.tween != null) parent.tween.Kill(false);
        parent.dataBiding.Attack = false;

        base.OnExit();
    }
}
