/*
 * Sets isDie, plays the one-shot death clip and calls Dead. After 0.833 seconds it passes the
 * enemy to DataMissionManager.SudEnemy.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_BGDieState : FSMState
{
    [SerializeField]
    public BigGunnerControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.833f).OnComplete(delegate()
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);

        });
        base.OnEnter();
    }

    /// <summary>
    /// Kill(false) stops the tween without running its callback, so leaving this state before 0.833
    /// seconds skips SudEnemy.
    /// </summary>
    public override void OnExit()
    {
        if (parent.tween != null) parent.tween.Kill(false);
        parent.dataBiding.Die = false;
    }
}
