/*
 * Idle state for a SuicideBobControl that only routes. On entry it jumps to the die state when the
 * target is within rangerAttack of the player, otherwise to the move state.
 */
using UnityEngine;

[System.Serializable]
public class FSM_SBIdleState : FSMState
{
    [SerializeField]
    public SuicideBobControl parent;

    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;

        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.dieState);
        }
        else
        {
            parent.GoToState(parent.moveState);
        }

        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
