/*
 * Waits between attacks. Once the target has stayed in range for config.atk_speed seconds it
 * switches to attack, and it switches to move when the target leaves range.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_BZIdleState : FSMState
{
	[NonSerialized]
	public BadcarZombieControl parent;
	private float time;

	public FSM_BZIdleState() {}
	public override void OnEnter()
	{
		parent.dataBiding.Idle = true;
		parent.isStart = true;
		if (parent.dataBiding.anim.timeScale == 0.0f)
		{
			parent.dataBiding.anim.timeScale = 1.0f;
		}
		base.OnEnter();
	}

	public override void OnUpdate() {
		// With the player at 0 and rangerAttack 3, a target at x 2.5 counts as in range.
		if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x) {
			time += Time.deltaTime;
			if (time >= parent.config.atk_speed) {
				parent.GoToState (parent.attackState);
				// Time resets only when an attack starts; time built up before leaving for move is
				// kept for the next idle visit.
				time = 0.0f;
			}
		} else {
			parent.GoToState (parent.moveState);
		}
		base.OnUpdate ();
	}

	public override void OnExit() {
		parent.dataBiding.Idle = false;
		parent.isStart = false;
		base.OnExit();
	}
}
