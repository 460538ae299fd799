/*
 * Runs a SlugX attack as two timers. After 0.5 s it calls AttackByAnim to deliver the hit. After
 * another 0.167 s it returns to idle. Both timers are kept in parent.tween, so OnExit kills
 * whichever one is pending and an interrupted attack neither hits nor changes state later.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_SXAttackState : FSMState
{
    [System.NonSerialized]
    public SlugXControl parent;
    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        float timeCount = 0;
        // Tweened value is unused; only the delay and OnComplete matter.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.5f)
             .OnComplete(() =>
             {
                 parent.AttackByAnim();
                 // timeCount is already 1, so this tween's value also stays constant and it acts
                 // only as a 0.167 s delay.
                 parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.167f)
                 .OnComplete(() =>
                 {
                     parent.GoToState(parent.idleState);
                 });
             });
      
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Attack = false;
        base.OnExit();
    }

}
