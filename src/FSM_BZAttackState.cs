/*
 * Attack state for the zombie car. Entering first releases the riders through ActionJump, then
 * waits 0.533 s to call AttackByAnim and another 0.3 s before returning to idle. Exit kills the
 * pending tween.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_BZAttackState : FSMState
{
	[NonSerialized]
	public BadcarZombieControl parent;

	public FSM_BZAttackState() {}
	public override void OnEnter()
	{
		parent.dataBiding.Attack = true;
		if (parent.dataBiding.anim.timeScale == 0.0f)
		{
			parent.dataBiding.anim.timeScale = 1.0f;
		}
		// ActionJump only acts the first time, so later attacks skip the rider release.
		parent.ActionJump ();
		float timeCount = 0f;
		parent.tween = DOTween.To (
			() => timeCount,
			x => timeCount = x,
			2f, 
			0.533f
		).OnComplete (() => {
			parent.AttackByAnim ();
			parent.tween = DOTween.To (
				() => timeCount,
				x => timeCount = x,
				0f, 
				0.3f
			).OnComplete (() => {
				parent.GoToState (parent.idleState);
			});
		});
		base.OnEnter();
	}

	public override void OnExit() {
		if (parent.tween != null) {
			// Killing the tween keeps a stale OnComplete from calling AttackByAnim or switching to
			// idle after an early exit.
			parent.tween.Kill ();
		}
		parent.dataBiding.Attack = false;
		base.OnExit();
	}
}
