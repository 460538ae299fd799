/*
 * Plays the shielded attack once. AttackByAnim fires 0.3 seconds in, and after another 0.367
 * seconds the zombie goes back to shielded idle. The tween values are never read; they only time
 * the steps.
 */
using System;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_DZShieldAttackState : FSMState
{
    [SerializeField] public DefenderZombieControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.AttackShield = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 2f, 0.3f)
            .OnComplete(() =>
            {
                parent.AttackByAnim();
                parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1f, 0.367f).OnComplete(() =>
                {
                    parent.GoToState(parent.idleShieldState);
                });
            }
            );
        base.OnEnter();
    }

    public override void OnExit()
    {
        // parent.tween holds whichever stage is running. Killing it drops the pending hit or the
        // return to idle if the state is interrupted.
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.AttackShield = false;
        base.OnExit();
    }
}
