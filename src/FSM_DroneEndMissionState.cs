/*
 * Flies the drone across the screen from (10, 2.7) to (-4.5, 1) in 1.8 seconds, first ending child
 * spawning and killing every surviving child.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_DroneEndMissionState : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    private Transform magnetTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.createChildMagnet = false;
        parent.bodyMagnet.SetActive(false);
        magnetTrans = parent.transform;

        magnetTrans.position = new Vector3(10, 2.7f);

        float timer = 0;
        int count = 0;

        // Clearing the flag alone would still let a pending clone appear, so the coroutine is
        // stopped as well.
        parent.StopCoroutineMethod();
        foreach(DroneControl mag in parent.listChildMagnet)
        {
            // Destroyed children compare equal to null under Unity's object equality, so they are
            // skipped.
            if(mag != null)
            {
                mag.GoToState(mag.dieState);
            }
        }

        magnetTrans.DOMove(new Vector3(-4.5f, 1), 1.8f, false).OnUpdate(() =>
        {
            timer += Time.deltaTime;
            // Every 0.3 seconds of flight releases the next carried icon, so about six icons are
            // released during the 1.8 seconds.
            if(timer >= .3f)
            {
                timer = 0;
                if (count < parent.listItem.Count)
                {
                    parent.listItem[count].GoToState(parent.listItem[count].endState);
                    count++;
                }
            }
        })
        .OnComplete(() =>
        {
            parent.isEndMission = true;
            parent.dataBiding.Die = true;
        });

        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
