/*
 * Sends a MovingEyeControl in a straight line to a random point and then hands it to the move
 * state. OnEnter starts a DOMove tween and loops the move sound. OnExit turns the loop off, clears
 * the idle flags and kills the tween, which cuts the trip short if the state is left early.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class FSM_MEIdleState : FSMState
{
    [SerializeField] public MovingEyeControl parent;

    private float time;
    private Transform enemyTrans;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        enemyTrans = parent.transform;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        // đk di chuyển
        Vector3 nextPos = new Vector3(UnityEngine.Random.Range(-3, 6.8f),
            UnityEngine.Random.Range(-2f, 2f), 0);
        // Distance is treated as time at unit speed, so dividing by config.speed gives seconds: 4
        // units at speed 2 takes 2 s.
        float duration = Vector3.Distance(enemyTrans.position, nextPos);
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        parent.tween = enemyTrans.DOMove(nextPos, duration / parent.config.speed)
       .OnComplete(() =>
       {
           if (parent.currentHP > 0)
           {
               parent.GoToState(parent.moveState);
           }
       });

        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        parent.dataBiding.Idle = false;
        parent.isStart = false;
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        base.OnExit();
    }
}
