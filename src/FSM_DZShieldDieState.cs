/*
 * Plays the shield-breaking animation for one second, then moves the zombie into the unshielded
 * idle state. Leaving this state makes the zombie walk faster.
 */
using System;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_DZShieldDieState : FSMState
{
    [SerializeField] public DefenderZombieControl parent;
    /// <summary>
    /// Makes the speed boost apply only once for this state instance, even if the state is entered
    /// again.
    /// </summary>
    bool isSet;
    public override void OnEnter()
    {
        parent.dataBiding.DieShield = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 1f)
            .OnComplete(() =>
            {
                parent.GoToState(parent.idleState);
            }
            );
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (!isSet)
        {
            // With speedMove 2, the zombie walks at 3 from here on.
            parent.speedMove *= 1.5f;
            isSet = true;
        }
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.DieShield = false;
        base.OnExit();
    }
}
