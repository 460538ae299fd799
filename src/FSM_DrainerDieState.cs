/*
 * Drainer dying state: it marks the drainer dead and hiding, moves it to the hide layer and calls
 * Dead. After a 0.667 s timer tween, it removes the drainer through SudEnemy, closes its hole and
 * plays the hole sound.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_DrainerDieState : FSMState {
	[SerializeField]
	public DrainerControl parent;
	public override void OnEnter ()
	{
		parent.isDie = true;
		parent.dataBiding.Die = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		parent.isHiding = true;

		float timeCount = 0;
		parent.ChangeLayerEnemy (-9);
		parent.Dead ();
		timeCount = 0;
		parent.tween = DOTween.To (() => timeCount, x => timeCount = x,
			1f, 0.667f).OnComplete (delegate() {
			SingletonMono<DataMissionManager>.instance.SudEnemy (parent);
			parent.dataPositionHider.OnClose ();
			parent.PlaySound (parent.openHole);
		});
		base.OnEnter ();
	}

	public override void OnExit ()
	{
		// To prevent some problem.
		if (parent.tween != null) {
			parent.tween.Kill ();
		}

		parent.dataBiding.Die = false;
		base.OnExit ();
	}
}
