/*
 * Drone attack: plays the attack clip and fires one bullet from the gun bone after 0.067 s. It
 * then waits 0.6 s, stops the sound and returns to idle.
 */
using System;
using UnityEngine;
using Spine;
using DG.Tweening;
[Serializable]
public class FSM_DEAttackState : FSMState {
	[SerializeField]
	public DroneEControl parent;
	private Vector3 posShoot;
	private Transform enemyTrans;
	public override void OnEnter ()
	{
		parent.dataBiding.Attack = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		enemyTrans = parent.transform;
		float timeCount = 0;
		parent.tween = DOTween.To (() => timeCount, x => timeCount = x,
			1f, 0.067f).OnComplete (delegate() {

			// Gun bone coordinates are skeleton-local, so TransformPoint converts them to world
			// space for the spawn point.
			posShoot = enemyTrans.TransformPoint (new Vector3 (parent.gunBone.WorldX, parent.gunBone.WorldY, 0f));
			parent.SpawnBullet("bullet_drone",posShoot);
			parent.PlaySound(parent.attackSound);
			// Reassigning parent.tween lets OnExit kill whichever stage is still pending.
			parent.tween = DOTween.To (() => timeCount, x => timeCount = x,
				1f, 0.6f).OnComplete (delegate() {

				parent.audioSource.Stop();
				parent.GoToState(parent.idleState);
			});
		});

		base.OnEnter ();
	}

	public override void OnExit ()
	{
		// To prevent some problem.
		if (parent.tween != null) {
			parent.tween.Kill ();
		}

		parent.dataBiding.Attack = false;
		base.OnExit ();
	}

	
}
