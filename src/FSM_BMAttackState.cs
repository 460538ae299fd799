/*
 * Runs one BigMouth attack. It picks one of two attack animations at random, fires the hit through
 * AttackByAnim after 0.6 seconds, and returns to idle 0.233 seconds later. The choice is kept in
 * randAttack so OnExit clears the same flag. The delays live in parent.tween, so leaving the state
 * early kills them before the hit or the return.
 */
using System;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_BMAttackState : FSMState
{
    [NonSerialized] public BigMouthControl parent;
    private int randAttack;
    public override void OnEnter()
    {
        // Integer Random.Range excludes the upper bound, so the result is 0 or 1.
        randAttack = UnityEngine.Random.Range(0,2);
        if (randAttack == 0)
            parent.dataBiding.AttackHead = true;
        else if (randAttack == 1)
            parent.dataBiding.AttackArm = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;

        float timeCount = 0;
        // The tweened number serves only as a timer, and the nested tween replaces parent.tween so
        // OnExit can kill whichever stage is running.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.6f).OnComplete(()=>
        {
            parent.AttackByAnim();

            parent.tween = DOTween.To(()=> timeCount, x => timeCount = x, 1, 0.233f).OnComplete(()=>
            {
                parent.GoToState(parent.idleState);
            });
        });

        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill();

        if (randAttack == 0)
            parent.dataBiding.AttackHead = false;
        else if (randAttack == 1)
            parent.dataBiding.AttackArm = false;

        base.OnExit();
    }
}
