/*
 * Shows the idle clip and immediately sends the enemy to the melee attack state from inside
 * OnEnter, so this state never waits for range or a cooldown.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_BabyZIdleState : FSMState
{
    [SerializeField]
    public BabyZombieControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        if (parent.dataBiding.anim.timeScale == 0f)
            parent.dataBiding.anim.timeScale = 1f;

        // This request is made before base.OnEnter runs.
        parent.GoToState(parent.attackState);
        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
