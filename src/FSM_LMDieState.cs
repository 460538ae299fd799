/*
 * Runs the death of a LongMouthControl. On entry it flags the enemy dead, plays the die animation
 * and calls Dead, then a 1.267-second counter tween ends by handing the enemy to
 * DataMissionManager.SudEnemy. The tween is kept in parent.tween so OnExit can kill it.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_LMDieState : FSMState
{
    [SerializeField]
    public LongMouthControl parent;

    public FSM_LMDieState()
    {
    }

    public override void OnEnter()
    {
        this.parent.isDie = true;
        this.parent.dataBiding.Die = true;
        // A time scale of 0 would hold the die animation still, so it is raised to 1.
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        this.parent.Dead();
        float timeCount = 0f;
        Tween dieTween = DOTween.To(()=> timeCount, delegate(float x)
        {
            timeCount = x;
        }, 1f, 1.267f).OnComplete(delegate
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
        });
        this.parent.tween = dieTween;
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (this.parent.tween != null)
        {
            this.parent.tween.Kill(false);
        }
        this.parent.dataBiding.Die = false;
    }
}
