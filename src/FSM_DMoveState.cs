/*
 * Rolls the drum left each physics step and plays its move clip at a third of the slowed speed. It
 * switches to the die state once targetBullet is within rangerAttack of the player.
 */
using System;
using UnityEngine;
using DG.Tweening;
[Serializable]
public class FSM_DMoveState : FSMState {
	[SerializeField]
	public DrumControl parent;
	private Transform enemyTrans;
	private float tempTimeScale;
	public override void OnEnter ()
	{
		parent.dataBiding.Move = true;
		parent.isStart = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		enemyTrans = parent.transform;
		tempTimeScale = parent.dataBiding.anim.timeScale;
		base.OnEnter ();
	}
	

	public override void OnFixedUpdate ()
	{
		// Process data when enemy still alive
		Vector3 posEnemy = enemyTrans.position;
		// Move Enemy
		enemyTrans.position = Vector3.Lerp (posEnemy, new Vector3 (posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
		// With tempTimeScale 1 and slow 30, the speed is (1 - 0.3) / 3 = 0.233; OnExit multiplies
		// by 3 and adds 0.3 to get back to 1.
		if (parent.dataBiding.anim.timeScale != (tempTimeScale - parent.slow/100f)/3) {
			parent.dataBiding.anim.timeScale = (tempTimeScale - parent.slow/100f)/3;
		}
		if(parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x){
			parent.GoToState(parent.dieState);
		}
		parent.CheckEnterGameZone();
		base.OnFixedUpdate ();
	}

	public override void OnExit ()
	{
		// To prevent some problem.
		parent.dataBiding.anim.timeScale = parent.dataBiding.anim.timeScale * 3 + parent.slow/100f;
		parent.isStart = false;
		parent.dataBiding.Move = false;
		base.OnExit ();
	}
	
	
}
