/*
 * Runs one Boogie attack. The attack clip plays, the hit lands through AttackByAnim after 0.75
 * seconds, and the enemy returns to idle 0.25 seconds later. Both delays are held in parent.tween,
 * so OnExit can kill them.
 */
using System;
using DG.Tweening;

[System.Serializable]
public class FSM_BOAttackState : FSMState
{
    [NonSerialized] public BoogieControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;

        float timeCount = 0;
        // The tweened value is only a timer; the nested tween replaces parent.tween so the running
        // stage is the one OnExit kills.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.75f).OnComplete(() =>
        {
            parent.AttackByAnim();

            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.25f).OnComplete(() =>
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

        parent.dataBiding.Attack = false;

        base.OnExit();
    }
}
