/*
 * Plays the Boogie death. It marks the enemy dead and starts the die clip at normal speed even
 * when frozen, then calls Dead. After 0.667 seconds it plays dieSound, and 0.5 seconds later
 * (1.167 in total) it passes the enemy to DataMissionManager.SudEnemy.
 */
using System;
using DG.Tweening;

[System.Serializable]
public class FSM_BODieState : FSMState
{
    [NonSerialized] public BoogieControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;

        parent.dataBiding.Die = true;

        // A timeScale of 0 left by a freeze is lifted so the death animation plays.
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1.0f;
        parent.Dead();

        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.667f).OnComplete(() =>
        {
            parent.PlaySound(parent.dieSound);
           parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.5f).OnComplete(() =>
            {
                SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
            });
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill();

        parent.dataBiding.Die = false;
    }
}
