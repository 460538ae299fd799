/*
 * Plays the attack clip once, calls AttackByAnim after 0.867 s, and 0.3 s later returns to idle,
 * about 1.167 s in all. Both waits are DOTween tweens on a local counter and are stored in
 * parent.tween, so OnExit can kill whichever stage is running and a freeze can pause it.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_AZAttackState : FSMState
{
    [System.NonSerialized]
    public AtheleteZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        // If the state is entered while a freeze has left the scale at zero, the clip would not
        // move without this.
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        float timeCount = 0f;

        parent.tween = DOTween.To(() => timeCount, x => timeCount = x , 1f, 0.867f).OnComplete(() =>
        {
            parent.AttackByAnim();

            // The second tween overwrites parent.tween, so the kill and pause calls always reach
            // the stage that is currently running.
            parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1f, 0.3f).OnComplete(() =>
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
