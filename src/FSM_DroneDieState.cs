/*
 * Plays the death animation, hides the body, calls Dead and destroys the drone after half a
 * second.
 */
using DG.Tweening;
using System;

[Serializable]
public class FSM_DroneDieState : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Die = true;
        parent.bodyMagnet.SetActive(false);
        parent.Dead();
        float timeCount = 0;
        // A dummy float tween from 0 to 2 serves only as a 0.5-second timer.
        DOTween.To(() => timeCount, x => timeCount = x, 2, 0.5f).OnComplete(()=> 
        {
            UnityEngine.Object.Destroy(parent.gameObject);
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Die = false;
        base.OnExit();
    }
}
