/*
 * Moves a new icon from the player's position toward the drone's holding point at 5 units per
 * second, then switches to idle.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_ItemFollowState : FSMState
{
    [NonSerialized]
    public ItemFollowMagnetControl parent;

    private Transform followTrans;

    private float timer;

    public override void OnEnter()
    {
        timer = 0;

        followTrans = parent.transform;
        parent.isStart = true;

        followTrans.position = SingletonMono<ScenceConfig>.instance.posPlayer.position;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        timer += Time.deltaTime;

        followTrans.position = Vector3.MoveTowards(followTrans.position, parent.magnetHoldTrans.position, 5 * Time.deltaTime);

        // Vector2.Distance ignores z, so only the x and y gap has to be under 0.5 units.
        if (Vector2.Distance(followTrans.position, parent.magnetHoldTrans.position) < 0.5f)
        {
            parent.GoToState(parent.idleState);
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
