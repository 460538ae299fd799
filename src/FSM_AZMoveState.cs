/*
 * Moves the enemy left each physics step, slows its animation according to parent.slow, and
 * switches to attack once the target comes within range. The loop sound and the scale reduction
 * are applied in OnEnter and OnFixedUpdate and then reversed in OnExit.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_AZMoveState : FSMState
{
    [System.NonSerialized]
    public AtheleteZombieControl parent;

    Transform enemyTrans;
    float tempTimeScale;

    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;
        enemyTrans = parent.transform;
        // The scale is captured after the zero check, so the slowed scale is always worked out
        // from a running value.
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }

    public override void OnFixedUpdate()
    {
        Vector3 pos = enemyTrans.position;
        // Lerping by fixedDeltaTime moves the enemy speedMove × fixedDeltaTime per step. For
        // example, 1 × 0.02 gives 0.02 units per step, which is 1 unit per second to the left.
        enemyTrans.position = Vector3.Lerp(pos, new Vector3(pos.x - parent.speedMove, pos.y, pos.z), Time.fixedDeltaTime);

        // For example, a saved scale of 1 with slow 30 gives 0.7, and the value is written only
        // when it differs.
        if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100f)
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100f;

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
        // This adds back the reduction made above. For example, 0.7 + 0.3 returns the scale to 1
        // when slow has not changed in the meantime.
        parent.dataBiding.anim.timeScale += parent.slow / 100f;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }
}
