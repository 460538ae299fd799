/*
 * Runs one attack by the shield enemy. It starts the attack animation, waits about 0.38 s on a
 * DOTween timer, calls parent.AttackByAnim, waits about 0.38 s more and then returns to idle. Each
 * timer is stored in parent.tween, so the controller's freeze code can pause it and OnExit can
 * kill it.
 */
using DG.Tweening;
using System;
using UnityEngine;

[System.Serializable]
public class FSM_YSAttackState : FSMState
{
    [SerializeField]

    public YoloShieldControl parent;
    public override void OnEnter()
    {


        parent.dataBiding.Attack = true;
        // A freeze leaves the animation speed at 0, so entering the state puts it back to normal.
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }

        var timeCount = 0f;
        // The tweened timeCount is never read. The tween only serves as a delay that can be
        // paused, and its 0.3835 s duration sets when the hit lands.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 2f, 0.3835f).OnComplete(() => {
            parent.AttackByAnim();
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.3835f).OnComplete(() => {
                parent.GoToState(parent.idleState);

            });
        });
        // invoke enter state
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            // Passing false kills the tween without completing it, so its OnComplete never runs.
            // Leaving this state early therefore skips both the hit and the return to idle.
            parent.tween.Kill(false);
        }
        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
