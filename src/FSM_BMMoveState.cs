/*
 * Walks BigMouth toward the player on each physics step. It scales the animation speed down by
 * parent.slow and alternates two move sounds. It switches to the attack state as soon as the
 * target is within attack range. OnExit adds the slow share back onto the animation speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_BMMoveState : FSMState
{
    [NonSerialized] public BigMouthControl parent;

    private Transform enemyTrans;
    private float tempTimeScale;
    private float timeMove;
    private float timeSau;
    private float timeTruoc;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;

        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        enemyTrans = parent.transform;

        // Baseline speed that the slow percentage is subtracted from on every physics step.
        tempTimeScale = parent.dataBiding.anim.timeScale;

        parent.moveSound = parent.moveSauSound;
        // The sound schedule alternates the two clips: moveSauSound at 0, 0.76 and 1.52 seconds,
        // and moveTruocSound at 0.38 and 1.14 seconds. Each clip stops the previous one first.
        timeTruoc = 0.38f;
        timeMove = 0;
        timeSau = 0;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        // Lerp with t = fixedDeltaTime moves x by speedMove times that step. For example,
        // speedMove 2 and a step of 0.02 give 0.04 per step, or 2 units a second.
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);

        // Example: baseline 1 and slow 30 give an animation speed of 0.7.
        if (parent.dataBiding.anim.timeScale != (tempTimeScale - parent.slow / 100.0f))
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100.0f;
        }

        timeMove += Time.fixedDeltaTime;
        if (timeMove >= timeSau)
        {
            parent.audioSource.Stop();
            parent.moveSound = parent.moveSauSound;
            parent.PlaySound(parent.moveSound);
            timeSau += 0.76f;
        }
        if(timeMove >= timeTruoc)
        {
            parent.audioSource.Stop();
            parent.moveSound = parent.moveTruocSound;
            parent.PlaySound(parent.moveSound);
            timeTruoc += 0.76f;
        }

        if(parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.attackState);
        }

        parent.CheckEnterGameZone();

        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        
        // Adds parent.slow / 100 back onto the speed lowered in OnFixedUpdate before the Move clip
        // flag is cleared.
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;

        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
