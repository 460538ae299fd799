/*
 * Runs the death sequence for a MovingEyeControl as a chain of DOTween timers whose tweened value
 * is never read, so each acts only as a delay. Dead is called at 0.2 s, dieSound restarts at 0.4 s
 * and 0.6 s, and at about 1.167 s the enemy is passed to DataMissionManager.SudEnemy. Each timer
 * replaces parent.tween, so OnExit kills whichever is still pending, and that cancels every later
 * step too.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class FSM_MEDieState : FSMState
{
    [SerializeField] public MovingEyeControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        // A time scale of 0 would hold the die animation still, so it is put back to 1.
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1.0f, 0.2f)
           .OnComplete(() =>
           {
               parent.Dead();
               parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1.0f, 0.2f)
                   .OnComplete(() =>
                   {
                       parent.audioSource.Stop();
                       parent.PlaySound(parent.dieSound);
                       parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1.0f, 0.2f)
                           .OnComplete(() =>
                           {
                               parent.audioSource.Stop();
                               parent.PlaySound(parent.dieSound);
                               parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1.0f, 0.567f)
                                   .OnComplete(() =>
                                       {
                                           SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
                                       }
                               );
                           }
                       );
                   }
                );
           }
        );
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Die = false;
    }
}
