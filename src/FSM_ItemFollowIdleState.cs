/*
 * Hides the icon and parents it to the drone's holding transform so that it moves with the drone.
 */
using DG.Tweening;
using System;

[Serializable]
public class FSM_ItemFollowIdleState : FSMState
{
    [NonSerialized]
    public ItemFollowMagnetControl parent;

    public override void OnEnter()
    {
        parent.itemImage.color = UnityEngine.Color.clear;

        parent.transform.SetParent(parent.magnetHoldTrans);

        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
