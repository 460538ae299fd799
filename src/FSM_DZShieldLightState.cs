/*
 * Holds the shielded zombie in its light-hit animation while parent.timeEffect counts down. It
 * then sends the zombie back to its previous state, or to the shielded walk if that was this
 * state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FSM_DZShieldLightState : FSMState
{
    [SerializeField] public DefenderZombieControl parent;    
    public override void OnEnter()
    {
        parent.dataBiding.LightShield = true;
        parent.isStart = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1f;
        }
        base.OnEnter();
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;
        // The zombie only leaves while its shield is still up. When the shield breaks, OnDamage
        // moves it to the shield-break state before shieldDown is set.
        if (parent.timeEffect <= 0 && parent.shieldDown == false)
        {
            if (parent.PreviousState != parent.lightShieldState)
            {
                parent.GoToState(parent.PreviousState);
            }
            else
            {
                parent.GoToState(parent.moveShieldState);
            }
        }
        base.OnUpdate();
    }
    public override void OnExit()
    {
        parent.dataBiding.LightShield = false;
        parent.isStart = false;
        base.OnExit();
    }
}
