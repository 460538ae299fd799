/*
 * Transformation state for a YololoControl. It raises the Change flag and, after a 0.5-second
 * tween used only as a delay, asks DataMissionManager to SudEnemy this enemy with a SubEnemyAction
 * built from its position and sorting order. It makes no state transition itself; OnExit kills the
 * tween and clears the flag.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class FSM_YLLChangeState : FSMState
{
    [SerializeField]
    public YololoControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Change = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        float timeCount = 0;

        parent.tween = DOTween.To(()=>timeCount,x=>timeCount = x, 1, 0.5f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.
            SudEnemy(parent, new SubEnemyAction(1, parent.transform.position, parent.render.sortingOrder));
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Change = false;
        base.OnExit();
    }
}
