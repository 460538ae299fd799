/*
 * Walks a DefenderControl to the left with its shield up, slowing the animation by its slow value.
 * Once the player is within attack range it hands over to the shielded attack state. It also runs
 * the game-zone check every fixed step.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_DFShieldMoveState : FSMState
{
    [SerializeField] public DefenderControl parent;
    Transform enemyTrans;
    float tempTimeScale;
    public override void OnEnter()
    {
        parent.dataBiding.MoveShield = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        enemyTrans = parent.transform;
        // The entry speed is taken after any zero left by a freeze has been reset to 1, and the
        // slow adjustment is measured from it.
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 posCurrent = enemyTrans.position;
        // Lerp with t = fixedDeltaTime moves the enemy speedMove times fixedDeltaTime left per
        // step; speedMove 2 at 0.02 gives 0.04 units.
        enemyTrans.position = Vector3.Lerp(posCurrent, new Vector3(posCurrent.x - parent.speedMove, posCurrent.y, posCurrent.z), Time.fixedDeltaTime);
        // Keeps the animation at the entry speed minus slow/100, so a change to slow during the
        // walk takes effect.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100)
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
        }
        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.attackShieldState);
        }
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        // Adds back the slow/100 that each fixed step subtracted.
        parent.dataBiding.anim.timeScale += parent.slow / 100;
        parent.isStart = false;
        parent.dataBiding.MoveShield = false;
        base.OnExit();
    }
}
