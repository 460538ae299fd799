/*
 * Melee attack state for a ZizikaControl. It selects nearSound as the attack sound, calls
 * AttackByAnim after 0.3335 seconds and returns to idleState after another 0.3335 seconds. Its
 * parent field hides an inherited member and is not serialized, so it relies on
 * ZizikaControl.Awake to assign it.
 */
using DG.Tweening;
using System;
using UnityEngine;
[Serializable]
public class FSM_ZAttackState : FSMState
{
    [NonSerialized]
    public new ZizikaControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        parent.attackSound = parent.nearSound;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        float timer = 0;

        parent.tween = DOTween.To(() => timer, x => timer = x, 1, 0.3335f).OnComplete(() =>
        {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timer, x => timer = x, 1, 0.3335f).OnComplete(() =>
            {
                parent.GoToState(parent.idleState);
            });
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
