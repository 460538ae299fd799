/*
 * Holds the drone in place until timeInIdle has passed, then switches to the move state.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_DroneIdleState : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    private Transform magnetTrans;
    private float timeInIdle;

    private float timer;

    public override void OnEnter(object userData)
    {
        // userData must be a boxed float; clones pass 1f. They appear at a random x from -3 to
        // 5.6, above the screen at y 8.
        timeInIdle = (float)userData;
        timer = 0;
        parent.bodyMagnet.SetActive(false);
        magnetTrans = parent.transform;
        float posX = UnityEngine.Random.Range(-3, 5.6f);
        magnetTrans.position = new Vector3(posX, 8);
        parent.isStart = true;

        base.OnEnter(userData);
    }

    /// <summary>
    /// Keeps the previous timeInIdle, which is 0 on a fresh drone, so the init flow's plain entry
    /// moves on at the first update.
    /// </summary>
    public override void OnEnter()
    {
        timer = 0;
        parent.bodyMagnet.SetActive(false);
        magnetTrans = parent.transform;
        magnetTrans.position = new Vector3(10, 2.7f);
        parent.isStart = false;
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        timer += Time.deltaTime;
        if(timer >= timeInIdle)
        {
            parent.GoToState(parent.moveState);
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
