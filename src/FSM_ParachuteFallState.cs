/*
 * Fall state of a parachute. On entry it disables both bags and rocks the parachute in an endless
 * yoyo to 5 degrees. Over 10 seconds it drops to a random y from -3.2 to -2. On landing it stops
 * the rocking and switches to idle.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_ParachuteFallState : FSMState
{
    [System.NonSerialized]
    public ParachuteControl parent;
    Transform thisTrans;
    Tweener twRotate;
    

    public FSM_ParachuteFallState()
    {
        
    }

    public override void OnEnter()
    {
        parent.healthBag.enabled = false;
        parent.itemBag.enabled = false;
        thisTrans = parent.parachuteTrans;
        twRotate = thisTrans.DORotate(new Vector3(0, 0, 5), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        thisTrans.DOMove(new Vector3(thisTrans.position.x, Random.Range(-3.2f,-2), thisTrans.position.z), 10f).SetEase(Ease.OutQuad).OnComplete(()=>{
        if(twRotate != null)
            twRotate.Kill();
        parent.GoToState(parent.idleState);
        });
        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
    
    
}
