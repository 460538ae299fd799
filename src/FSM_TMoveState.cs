/*
 * Slides the enemy toward lower x on each physics step with a looping move sound, and slows its
 * animation by the slow value. It switches to the die state once the player's x plus rangerAttack
 * reaches targetBullet's x.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_TMoveState : FSMState
{
    [SerializeField] public TransporterControl parent;
    private Transform enemyTrans;
    private Transform playerTrans;

    /// <summary>
    /// Time scale captured on entry; the slowed scale is always derived from this value, not from
    /// the current one.
    /// </summary>
    private float tempTimeScale;
    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if(parent.dataBiding.anim.timeScale == 0) parent.dataBiding.anim.timeScale = 1;
        enemyTrans = parent.transform;
        playerTrans = parent.playerTrans;
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        var pos = enemyTrans.position;
        // Lerp with t = fixedDeltaTime moves x by speedMove * fixedDeltaTime; speedMove 2 with a
        // 0.02 step gives 0.04 units per step.
        enemyTrans.position = Vector3.Lerp(pos, new Vector3(pos.x - parent.speedMove, pos.y, pos.z), Time.fixedDeltaTime);

        // Example: captured scale 1 and slow/100 of 0.3 give 0.7; the comparison avoids rewriting
        // an unchanged value.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow/100) parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow/100;
        
        if (playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.dieState);
        }
        
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        parent.audioSource.loop = false;
        // Adds back what OnFixedUpdate subtracted, so with slow unchanged the scale returns to the
        // value captured on entry.
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
