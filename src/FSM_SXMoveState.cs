/*
 * Walks a SlugX left at speedMove units per second and slows its animation by parent.slow percent.
 * Each physics step it switches to attack once the range test passes. Entry records the animation
 * speed, and OnExit adds the slow back, so the animation speed after the state matches the speed
 * before it only if slow is unchanged meanwhile. The move sound loops only while in this state.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_SXMoveState : FSMState
{
    [System.NonSerialized]
    public SlugXControl parent;
    Transform enemyTrans;
    /// <summary>
    /// Recorded after a zero time scale is lifted to 1, so the slow is applied to a running speed.
    /// </summary>
    float tempTimeScale;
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
        tempTimeScale = parent.dataBiding.anim.timeScale;
        base.OnEnter();
    }
    public override void OnFixedUpdate()
    {
        Vector3 transPos = enemyTrans.position;
        // Lerp with t = fixedDeltaTime moves exactly speedMove × fixedDeltaTime: speedMove 2 at a
        // 0.02 s step moves 0.04 units left.
        enemyTrans.position = Vector3.Lerp(transPos, new Vector3(transPos.x - parent.speedMove, transPos.y, transPos.z), Time.fixedDeltaTime);
        // Example: recorded scale 1 with slow 30 gives an animation speed of 0.7; it is rewritten
        // only when it differs, so changes in slow take effect on the next step.
        if(parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100f)
        {
            parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100f;
        }
        // Same range test as the idle state, so the SlugX stops and attacks as soon as the target
        // is within rangerAttack of the player x.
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
        // Undoes the per-step slow: 0.7 + 30/100 brings the speed back to 1.
        parent.dataBiding.anim.timeScale += parent.slow / 100f;
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }

}
