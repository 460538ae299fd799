/*
 * Death state for LittleKidControl. It marks the kid dead and starts the Die animation. If the
 * player is at or to the right of targetBullet on x, it first calls AttackByAnim and sets
 * isSuicide, then calls Dead(). After a 0.5 s timer tween, SudEnemy is called with this enemy.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class FSM_LKDieState : FSMState
{
    [SerializeField]
    public LittleKidControl parent;

    public override void OnEnter()
    {
        // Setting isDie first stops LittleKidControl.OnDamage from sending the kid into this state
        // a second time.
        parent.isDie = true;

        this.parent.dataBiding.Die = true;

        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        if (parent.playerTrans.position.x >= parent.targetBullet.position.x)
        {
            parent.AttackByAnim();
            parent.isSuicide = true;
        }
        parent.Dead();
        float timeCount = 0;
        // Tweens a local float only to get a delay. The tween is stored in parent.tween so OnExit
        // can kill it, and then the SudEnemy callback never runs.
        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.5f).OnComplete(() =>
        {
            SingletonMono<DataMissionManager>.instance.SudEnemy(this.parent);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {

        if (parent.sequence != null)
            parent.sequence.Kill(false);
        if (parent.tween != null)
            parent.tween.Kill(false);
        this.parent.dataBiding.Die = false;
    }
}
