/*
 * Idle pause for a SteelDollControl. It plays the idle animation at half speed, then after 1.466
 * seconds switches to the move state if HP is above zero.
 */
using UnityEngine;

[System.Serializable]
public class FSM_SDIdleState : FSMState
{
    [SerializeField]
    public SteelDollControl parent;

    private float time;

    public override void OnEnter()
    {
        parent.dataBiding.anim.timeScale = 0.5f;
        parent.dataBiding.Idle = true;
        parent.isStart = true;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        time += Time.deltaTime;

        if (time >= 1.466f)
        {
            if (parent.currentHP > 0)
            {
                parent.GoToState(parent.moveState);

                time = 0;
            }
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        // Resets the animation speed to 1, undoing the half speed set on entry.
        parent.dataBiding.anim.timeScale = 1;
        parent.dataBiding.Idle = false;
        parent.isStart = false;
        base.OnExit();
    }
}
