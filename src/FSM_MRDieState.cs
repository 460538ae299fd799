/*
 * Runs the death of a MeatRollerControl. On entry it flags the enemy dead, plays the die animation
 * and calls Dead, then a 1.033-second counter tween ends by handing the enemy to
 * DataMissionManager.SudEnemy; OnExit kills that tween if one is set.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_MRDieState : FSMState
{
    [SerializeField]
    public MeatRollerControl parent;

    public FSM_MRDieState()
    {
    }

    public override void OnEnter()
    {
        this.parent.isDie = true;
        this.parent.dataBiding.Die = true;
        // A time scale of 0, as set by a freeze, would hold the die animation still.
        if (this.parent.dataBiding.anim.timeScale == 0f)
        {
            this.parent.dataBiding.anim.timeScale = 1f;
        }
        this.parent.Dead();
        float timeCount = 0f;
        Tween dieTween = DOTween.To(()=> timeCount, delegate(float x)
        {
            timeCount = x;
        }, 1f, 1.033f).OnComplete(delegate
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
