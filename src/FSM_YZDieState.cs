/*
 * Handles the zombie's death. It sets isDie, plays the die animation and calls parent.Dead. After
 * 0.667 s it passes the enemy to DataMissionManager.SudEnemy with no action.
 */
using DG.Tweening;
using System;
using UnityEngine;

[System.Serializable]
public class FSM_YZDieState : FSMState
{
    [NonSerialized]
    public YoloZombieControl parent;
    public override void OnEnter()
    {

        // Setting isDie before anything else makes OnDamage's !isDie check reject any further
        // lethal hits.
        parent.isDie = true;
        parent.dataBiding.Die = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }

        parent.Dead();
        var timeCount = 0f;
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.667f).OnComplete(() => {
            SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
        });

        // invoke enter state
        base.OnEnter();
    }
    public override void OnExit()
    {
        if (parent.tween != null)
        {
            // Killing the tween without completing it means the SudEnemy call never fires if the
            // state is left before 0.667 s.
            parent.tween.Kill(false);
        }
        parent.dataBiding.Die = false;
    }
}
