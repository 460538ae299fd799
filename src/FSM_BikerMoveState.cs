/*
 * Moves the Biker left on each physics step with a looping move sound and a slow-scaled animation
 * speed, and checks the game zone on every step. On each entry it picks a random extra distance of
 * 2 to 4 units. When the target comes within attack range plus that distance, the Biker switches
 * to the headup state, so the headup starts before attack range is reached.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_BikerMoveState : FSMState
{
    [SerializeField] public BikerControl parent;

    private Transform playerTrans;
    private Transform enemyTrans;

    private float headupDistance;
    private float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;

        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
            parent.dataBiding.anim.timeScale = 1;
        // The player transform is cached on entry for use in every physics step.
        playerTrans = parent.playerTrans;
        enemyTrans = parent.transform;
        // A float Random.Range can return any value from 2 to 4, and it is picked again on each
        // entry.
        headupDistance = UnityEngine.Random.Range(2f, 4f);

        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;

        tempTimeScale = parent.dataBiding.anim.timeScale;

        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 posEnemy = enemyTrans.position;
        // With t = fixedDeltaTime, x drops by speedMove times the step, e.g. 2 × 0.02 = 0.04 per
        // step.
        enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);

        if (parent.dataBiding.anim.timeScale != (tempTimeScale - parent.slow / 100.0f))
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100.0f;
        }

        // Example: player 0, rangerAttack 5 and headupDistance 3 give 8, which reaches a target at
        // 7.9.
        if (playerTrans.position.x + parent.rangerAttack + headupDistance >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.headupState);
        }

        parent.CheckEnterGameZone();

        base.OnFixedUpdate();
    }

    public override void OnExit()
    {
        
        parent.audioSource.loop = false;
        // Adds the slow share back onto the speed OnFixedUpdate lowered, before the Move flag
        // clears.
        parent.dataBiding.anim.timeScale += parent.slow/100;
        parent.isStart = false;

        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
