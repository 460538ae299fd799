/*
 * Runs the hider's death: it marks the enemy dead and hidden, plays the shortened death clip,
 * closes its position through dataPositionHider.OnClose and calls Dead(). It reports the enemy to
 * DataMissionManager.SudEnemy 0.2 s later.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_HiderDieState : FSMState
{

    [SerializeField]
    public HiderControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        parent.isHiding = true;
        parent.dataPositionHider.OnClose();
        parent.Dead();

        var timeCount = 0f;
 
        // The 0.2 s wait is close to the 0.22 s end that HiderDataBiding sets on the death clip.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.2f).OnComplete(() =>
        {
            
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
        });
        
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }

        parent.dataBiding.Die = false;
        base.OnExit();

    }
}
