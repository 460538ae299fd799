/*
 * Flies the gas item in an arc to the target and switches the controller to its explode state when
 * it lands.
 */
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionGasThrowState : FSMState
{
    [SerializeField]
    public GasControl parent;
    Transform itemTrans;

    public override void OnEnter(object userData)
    {
        parent.gasItem.throwSFX.Play();
        //Sound_Ingame
        Vector3 _posTarget = (Vector3)userData;
        itemTrans = parent.transform;

        Vector3 target = new Vector3(_posTarget.x, _posTarget.y, 0);
        float dst = Vector3.Distance(itemTrans.position, target);
        // At 15 units per second, a 3-unit throw lasts 0.2 seconds with an arc height of 1.
        float time = dst / 15f;

        itemTrans.DOJump(target, dst / 3f, 1, time, false).OnUpdate(()=> 
        {
            if (Vector3.Distance(itemTrans.position, target) <= 0.5f)
            {
                // Hides the thrown sprite within 0.5 of the target; the explode state shows it
                // again when it finishes.
                parent.throwObject.gameObject.SetActive(false);
            }
        }).OnComplete(() => {
            parent.GoToState(parent.explodeState);
        });

        base.OnEnter(userData);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
