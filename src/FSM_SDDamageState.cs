/*
 * Hit-reaction state for a SteelDollControl. It plays the damage animation at half speed and, once
 * a second has passed in OnUpdate with HP above zero, returns to idle.
 */
using UnityEngine;

[System.Serializable]
public class FSM_SDDamageState : FSMState
{
    [SerializeField]
    public SteelDollControl parent;

    private float time;

    public override void OnEnter()
    {
        parent.dataBiding.anim.timeScale = 0.5f;
        parent.dataBiding.Damage = true;
        parent.isStart = true;

        base.OnEnter();
    }

    public override void OnUpdate()
    {
        time += Time.deltaTime;

        // time is reset only on that exit, so while HP is zero or below the counter keeps growing.
        if (time >= 1)
        {
            if (parent.currentHP > 0)
            {
                parent.GoToState(parent.idleState);

                time = 0;
            }
        }

        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.dataBiding.anim.timeScale = 1;
        parent.dataBiding.Damage = false;
        parent.isStart = false;
        base.OnExit();
    }
}
