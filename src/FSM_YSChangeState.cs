/*
 * Plays the shield enemy's change animation. After one second on a DOTween timer, it asks
 * DataMissionManager.SudEnemy to act on this enemy. It passes a SubEnemyAction built from the
 * enemy's current position and sorting order, so whatever follows appears at the same spot and in
 * the same layer.
 */
using DG.Tweening;
using System;
using UnityEngine;

[System.Serializable]
public class FSM_YSChangeState : FSMState
{
    [SerializeField]
    public YoloShieldControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Change = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }

        var timeCount = 0f;
        // The tween exists only for its one-second delay. Storing it in parent.tween lets a freeze
        // pause it and lets OnExit kill it.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 1f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent,
                new SubEnemyAction(
                    1,
                    parent.transform.position,
                    parent.render.sortingOrder));

        });

        // invoke enter state
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            // Killing the tween without completing it means the SudEnemy call never runs if the
            // state is left first.
            parent.tween.Kill(false);
        }
        parent.dataBiding.Change = false;
        base.OnExit();
    }
}
