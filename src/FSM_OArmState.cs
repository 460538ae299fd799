/*
 * Plays the melee attack of an OctopussyControl. It selects meleeSound as attackSound, waits 0.5
 * s, calls AttackByAnim, then after another 0.167 s returns to the move state. The DOTween calls
 * tween a value from 0 to 0 only to get the delays. OnExit kills the pending one, so leaving early
 * skips the hit or the return.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class FSM_OArmState : FSMState
{
    [SerializeField] public OctopussyControl parent;


    public override void OnEnter()
    {
        parent.dataBiding.Arm = true;
        parent.attackSound = parent.meleeSound;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0.0f, 0.5f)
            .OnComplete(() =>
            {
                parent.AttackByAnim();
                parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0.0f, 0.167f)
                     .OnComplete(() =>
                     {
                         parent.GoToState(parent.moveState);
                     }
                 );
            }
         );
        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Arm = false;
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        base.OnExit();
    }
}
