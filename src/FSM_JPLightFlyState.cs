using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPLightFlyState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        this.parent.dataBiding.LightFly = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0 && parent.currentHP > 0)
        {
            parent.GoToState(parent.moveState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.LightFly = false;
        parent.isStart = false;
        base.OnExit();
    }
}
