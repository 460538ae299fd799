/*
 * Raises the drone 5 units over 2 seconds with the move animation, then removes it from
 * ControlMissionManager.mag's child list and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_DroneLeaveState : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    private Transform magnetTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isHiding = true;
        magnetTrans = parent.transform;
        
        parent.bodyMagnet.SetActive(false);
        
        magnetTrans.DOMove(new Vector3(magnetTrans.position.x, magnetTrans.position.y + 5), 2)
            .OnComplete(()=> 
            {
                // Removing the entry before Destroy keeps it out of the parent drone's list;
                // Remove does nothing if the entry is absent.
                SingletonMono<ControlMissionManager>.instance.mag.listChildMagnet.Remove(parent);
                UnityEngine.Object.Destroy(parent.gameObject);
            });
        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
