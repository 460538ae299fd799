/*
 * Passes straight through: entry sets the idle animation and immediately requests the attack
 * state.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_TankIdleState : FSMState
{
    [SerializeField] public TankControl parent;
  
    public override void OnEnter()
    {
        parent.dataBiding.Idle = true;
        if(parent.dataBiding.anim.timeScale == 0) parent.dataBiding.anim.timeScale = 1;
      
        parent.GoToState(parent.attackState);
        base.OnEnter();
    }
    public override void OnExit()
    {
        parent.dataBiding.Idle = false;
        base.OnExit();
    }
}
