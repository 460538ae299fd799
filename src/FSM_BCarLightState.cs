/*
 * Hit-reaction state that loops the light animation and counts parent.timeEffect down each frame.
 * When it runs out with HP left, it returns to the interrupted state, or to move if that state was
 * also light.
 */
using System;
using UnityEngine;
using Spine.Unity;

[Serializable]
public class FSM_BCarLightState : FSMState
{
	[NonSerialized]
	public BadCarControl parent;

	public FSM_BCarLightState() {}
	public override void OnEnter()
	{
		parent.dataBiding.Light = true;
		parent.isStart = true;
		if (parent.dataBiding.anim.timeScale == 0.0f)
		{
			parent.dataBiding.anim.timeScale = 1.0f;
		}
		base.OnEnter();
	}

	public override void OnUpdate() {
		parent.timeEffect -= Time.deltaTime;
		// At zero HP this state does not leave by itself.
		if (parent.timeEffect <= 0f && parent.currentHP > 0) {
			if (parent.PreviousState != parent.lightState) {
				parent.GoToState (parent.PreviousState);
			} else {
				parent.GoToState (parent.moveState);
			}
		}
		base.OnUpdate ();
	}

	public override void OnExit() {
		parent.dataBiding.Light = false;
		parent.isStart = false;
		base.OnExit();
	}
}
