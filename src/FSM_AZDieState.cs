/*
 * Marks the enemy dead, plays the die clip, calls Dead, and one second later passes the enemy to
 * SudEnemy. The delay tween is kept in parent.tween so that OnExit can cancel it.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_AZDieState : FSMState
{
    [System.NonSerialized]
    public AtheleteZombieControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        // The die state is not paused by a freeze, so a scale of zero is reset here to let the
        // clip play.
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        parent.Dead();

        float timeCount = 0f;
        // This one-second tween only measures time, so only its duration matters.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1f, 1f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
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
