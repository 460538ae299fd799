using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPDieState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;

        this.parent.dataBiding.Die = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        parent.Dead();
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, 0.667f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(this.parent);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
            parent.tween.Kill(false);
        this.parent.dataBiding.Die = false;
    }
}
