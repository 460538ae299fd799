using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class FSM_JPLightState : FSMState
{
    [SerializeField]
    public JumperControl parent;

    public override void OnEnter()
    {
        this.parent.dataBiding.Light = true;
        parent.isStart = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        if (parent.timeEffect <= 0)
        {
            if (parent.PreviousState != parent.lightState)
                parent.GoToState(parent.PreviousState);
            else
                parent.GoToState(parent.idleState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        this.parent.dataBiding.Light = false;
        parent.isStart = false;
        base.OnExit();
    }
}
