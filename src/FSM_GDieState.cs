/*
 * Starts the ganker's death: it flags the enemy dead, plays the death animation and runs
 * parent.Dead(), then after 0.833 s reports the enemy to DataMissionManager.SudEnemy.
 */
using System;
using DG.Tweening;
using UnityEngine;
[Serializable]
public class FSM_GDieState : FSMState
{

    [SerializeField]
    public GankerControl parent;

    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        parent.Dead();

        var timeCount = 0f;

        // The wait is stored in parent.tween so that OnExit can kill it before the report fires.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.833f).OnComplete(() =>
        {
           
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
        });
        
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
