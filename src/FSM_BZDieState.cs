/*
 * Death state for the zombie car. It marks the car dead and plays the die animation. It releases
 * any riders still aboard before Dead runs. After one second it hands the car to
 * DataMissionManager.SudEnemy.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_BZDieState : FSMState
{
	[NonSerialized]
	public BadcarZombieControl parent;

	public FSM_BZDieState() {}
	public override void OnEnter()
	{
		parent.isDie = true;
		parent.dataBiding.Die = true;
		if (parent.dataBiding.anim.timeScale == 0.0f)
		{
			parent.dataBiding.anim.timeScale = 1.0f;
		}
		// Riders jump off here if the car dies before ever attacking; otherwise ActionJump does
		// nothing.
		parent.ActionJump();
		parent.Dead ();
		float timeCount = 0f;
		parent.tween = DOTween.To (
			() => timeCount,
			x => timeCount = x,
			0f, 
			1f
		).OnComplete (() => {
			SingletonMono<DataMissionManager>.instance.SudEnemy(parent, null);
		});
		base.OnEnter();
	}

	public override void OnExit() {
		if (parent.tween != null) {
			parent.tween.Kill ();
		}
		parent.dataBiding.Die = false;
	}
}
