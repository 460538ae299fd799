/*
 * Keeps the hider ducked for a random 3 to 4 seconds, then sends it to the move state. While this
 * state's Down flag is set, HiderControl ignores all damage.
 */
using System;
using DG.Tweening;
using UnityEngine;
[Serializable]
public class FSM_HiderDownState : FSMState
{

    [SerializeField]
    public HiderControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Down = true;

        parent.isHiding = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

       
        var timeCount = 0f;
        // With float arguments, Random.Range can return either bound, so the wait lies between 3
        // and 4 s inclusive.
        var randDown = UnityEngine.Random.Range(3f, 4f);
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 0, randDown).OnComplete(() =>
        {
            parent.GoToState(parent.moveState);
            
        });
        base.OnEnter();
    }

    public override void OnExit()
    {

        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Down = false;
        base.OnExit();
    }

}
