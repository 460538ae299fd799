/*
 * Keeps a parachutist idle and fires it at a fixed rhythm. Each physics step counts up only while
 * the enemy is inside the game zone and left of the zone's marker x. Every config.atk_speed
 * seconds of such time it switches to the attack state, which returns here when done. isStart is
 * raised on entry and lowered on exit.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_ParaIdleState : FSMState
{
    [SerializeField]
    public ParachutistControl parent;
    Transform enemyTrans;
    /// <summary>
    /// Not reset in OnEnter, so time counted before an attack or a light interruption carries into
    /// the next visit.
    /// </summary>
    private float time = 0;
    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;

        base.OnEnter();
    }
    public override void OnFixedUpdate()
    {
        
        if (parent.isEnterGameZone)
        {
            // Time outside this x condition does not count, but the total is kept rather than
            // reset.
            if (enemyTrans.position.x < parent.enterGameZone.position.x)
            {
                time += Time.fixedDeltaTime;
                // Example: atk_speed 1.5 with a 0.02 s fixed step attacks after 75 qualifying
                // steps.
                if (time >= parent.config.atk_speed)
                {
                    parent.GoToState(parent.attackState);
                    time = 0;
                }
            }
        }
        // Runs after the attack check, so a zone entry found on this step is first acted on in the
        // next one.
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }
    public override void OnExit()
    {
        parent.isStart = false;
        parent.dataBiding.Idle = false;
        base.OnExit();
    }

}
