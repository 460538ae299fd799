/*
 * Moves the drainer vertically out of or back into its hole. Rising (speedMove > 0) opens the
 * hole, and climbing past posY + 1 switches to attack. Below posY, it closes the hole once, waits
 * a random 3–4 s, takes a new spot from GetPosition and re-enters idle.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_DrainerIdleState : FSMState {
	[SerializeField]
	public DrainerControl parent;
	private Transform enemyTrans;
	private float timeDelay;
	private float time;
	private bool isClose;
	public override void OnEnter ()
	{
		parent.dataBiding.Idle = true;
		parent.isHiding = true;
		parent.isStart = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		enemyTrans = parent.transform;
		// Change layer hide
		parent.ChangeLayerEnemy (-9);
		timeDelay = UnityEngine.Random.Range (3f, 4f);
		if (parent.speedMove > 0) {
			parent.dataPositionHider.OnOpen ();
			parent.PlaySound (parent.openHole);
			isClose = false;
		}
		base.OnEnter ();
	}

	public override void OnFixedUpdate ()
	{
		Vector3 posEnemy = enemyTrans.position;
		// Lerp by fixedDeltaTime moves the drainer about speedMove units per second, up or down
		// depending on the sign.
		enemyTrans.position = Vector3.Lerp (posEnemy, new Vector3 (posEnemy.x, posEnemy.y + parent.speedMove, posEnemy.z), Time.fixedDeltaTime);
		if (enemyTrans.position.y > parent.posY + 1) {
			parent.GoToState (parent.attackState);
		} else if (enemyTrans.position.y < parent.posY) {
			time += Time.fixedDeltaTime;
			if (!isClose) {
				parent.dataPositionHider.OnClose ();
				parent.PlaySound (parent.openHole);
				parent.dataPositionHider.isHolded = false;
				isClose = true;
			}
			if (time >= timeDelay) {
				enemyTrans.position = parent.GetPosition ();
				parent.GoToState (parent.idleState);
				time = 0;
			}
			parent.CheckEnterGameZone ();
			base.OnFixedUpdate ();
		}
	}

	public override void OnExit ()
	{
		// To prevent some problem.
		parent.speedMove = -parent.speedMove;
		parent.dataBiding.Idle = false;
		parent.isStart = false;
		base.OnExit ();
	}
	


}
