/*
 * A drone state with no behaviour of its own beyond the base FSMState.
 */
using System;

[Serializable]
public class FSM_DroneGiveBackItem : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
