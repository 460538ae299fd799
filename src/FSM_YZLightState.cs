/*
 * Shows the zombie's light animation while parent.timeEffect runs down by frame time. When the
 * timer is spent and HP is above zero, it goes back to the previous state. If that was light
 * itself, it goes to move, so this state cannot loop into itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_YZLightState : FSMState
{
    [NonSerialized]
    public YoloZombieControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.Light = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        base.OnEnter();
    }
    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        // A zombie with no HP is left here, so its move to die comes from the damage path.
        if (parent.timeEffect <= 0 && parent.currentHP > 0)
        {
            if (parent.PreviousState != parent.lightState)
                parent.GoToState(parent.PreviousState);
            else
                parent.GoToState(parent.moveState);
        }
        base.OnUpdate();
    }
    public override void OnExit()
    {
        parent.dataBiding.Light = false;
        parent.isStart = false;
        base.OnExit();
    }
}
