/*
 * Shifts the enemy by speedMove along x each physics step while a looping move sound plays. It
 * slows the animation by parent.slow percent and switches to attack once in range.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_BCMoveState : FSMState
{
    [NonSerialized]
    public BigChickenControl parent;
    private Transform enemyTrans;
    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;
        // The speed is captured after a zero has been forced to 1, so the slow below is measured
        // from a running animation.
        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
        // slow is a percentage. With tempTimeScale 1 and slow 30 the clip plays at 0.7, and OnExit
        // adds the 0.3 back.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100) parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.attackState);
        }

        parent.CheckEnterGameZone();

        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.Move = false;

        base.OnExit();
    }
}
