/*
 * Plays the death animation, using the shielded variant if the shield never broke, and calls Dead
 * on the control. One second later it reports the zombie to DataMissionManager through SudEnemy.
 */
using System;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_DZDieState : FSMState
{
    [SerializeField] public DefenderZombieControl parent;

    public override void OnEnter()
    {
        // Set first, so the isDie check in OnDamage keeps later hits from re-entering this state.
        parent.isDie = true;
        if (parent.shieldDown == false)
        {
            parent.dataBiding.DieIsShield = true;
        }
        else
        {
            parent.dataBiding.Die = true;
        }
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 1f)
            .OnComplete(() =>
            {
                SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
            }
            );
        base.OnEnter();
    }
    public override void OnExit()
    {
        // If this state is left before the second has passed, the kill also cancels the SudEnemy
        // call.
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        if (parent.shieldDown == false)
        {
            parent.dataBiding.DieIsShield = false;
        }
        else
        {
            parent.dataBiding.Die = false;
        }
    }
}
