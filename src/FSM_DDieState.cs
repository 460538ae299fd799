/*
 * Drum dying state: it marks the drum dead and plays the die clip at normal speed. If targetBullet
 * is within rangerAttack of the player on x, it triggers the drum's attack and flags a suicide
 * before Dead runs.
 */
using System;
using UnityEngine;
using DG.Tweening;
[Serializable]
public class FSM_DDieState : FSMState
{
    [SerializeField]
    public DrumControl parent;
    public override void OnEnter()
    {
        parent.isDie = true;
        parent.dataBiding.Die = true;
        parent.dataBiding.anim.timeScale = 1;
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.AttackByAnim();
            parent.isSuicide = true;
        }
        parent.Dead();

        float timeCount = 0;
        // A dummy 0.8 s tween serves as a timer; when it ends, the enemy is handed to SudEnemy.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x,
                                    1f, 0.8f).OnComplete(delegate () {
                                        SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
                                    });
        base.OnEnter();
    }

    public override void OnExit()
    {
        // To prevent some problem.
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }
        parent.dataBiding.Die = false;
    }
}
