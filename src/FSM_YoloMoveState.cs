/*
 * Moves the Yolo enemy left on each physics step, scaling its animation speed down by the slow
 * percentage. It switches to attack when the player's x plus rangerAttack reaches targetBullet's
 * x, and it calls CheckEnterGameZone on every step.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_YoloMoveState : FSMState
{
    [NonSerialized]
    public YoloControl parent;
    private Transform enemyTrans;
    /// <summary>
    /// Animation speed taken when the state is entered. The slowed speed is derived from it every
    /// step rather than from the current speed, so slowing never compounds.
    /// </summary>
    private float tempTimeScale;
    public override void OnEnter()
    {
            parent.dataBiding.Move = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }

        enemyTrans = parent.transform;
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }
    public override void OnFixedUpdate()
    {
        var posEnemy = enemyTrans.position;
        // The enemy moves a fraction of speedMove equal to fixedDeltaTime. Example: speedMove 1
        // and fixedDeltaTime 0.02 move 0.02 units left per step.
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
        // Example: base speed 1 and slow 20 give timeScale 0.8, which is rewritten only when the
        // current value differs.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - (parent.slow / 100f))
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - (parent.slow / 100f);
        }
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.attackState);
        }
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }
    public override void OnExit()
    {
        // Adds the slow amount back on exit. Example: 0.8 + 0.2 returns the speed to 1.
        parent.dataBiding.anim.timeScale += (parent.slow / 100f);
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
