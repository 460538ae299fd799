/*
 * Moves the drone: it first slides left until the player is within 9.8 units on x, then weaves
 * inside x -3..6, y -2..2. Each entry rerolls the pattern, and re-entering itself after delayTime
 * gives a new one. Once timeAttack reaches config.atk_speed, it hands over to idle, which flies
 * out to attack.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class FSM_DEMoveState : FSMState {
	public DroneEControl parent;
	private Transform enemyTrans;
	private Vector3 wavePos;
	private Vector3 waveCenter;
	private float timeAttack;
	private float timeSin;
	private float delayTime;
	private float horSpeed;
	private float verSpeed;
	private float camplitude;
	private int changeMove;
	private	bool isRanger;
	public override void OnEnter ()
	{
		parent.dataBiding.Move = true;
		parent.isStart = true;
		parent.PlaySound(parent.moveSound);
		parent.audioSource.loop = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		enemyTrans = parent.transform;
		horSpeed = verSpeed = parent.speedMove;
		waveCenter = wavePos=	enemyTrans.position;
		camplitude = .4f;
		// Int Range excludes its maximum, so changeMove is 0 (drift sideways, bob vertically) or 1
		// (drift vertically, sway sideways).
		changeMove = UnityEngine.Random.Range(0,2);
		delayTime =  UnityEngine.Random.Range(.5f,1.5f);
		if(UnityEngine.Random.Range(0,100)%2 == 0){
			horSpeed = - horSpeed;
		}
		if( UnityEngine.Random.Range(0,100)%2 == 0){
			verSpeed = - verSpeed;
		}
		base.OnEnter ();
	}
	public override void OnUpdate ()
	{
		if (!isRanger) {
			Vector3 posEnemy = enemyTrans.position;
			// Lerp by deltaTime moves the drone about 2 * speedMove units per second: with
			// speedMove 1, a 0.02 s frame steps 0.04 units left.
			enemyTrans.position = Vector3.Lerp (posEnemy,new Vector3 (posEnemy.x - parent.speedMove*2, posEnemy.y, posEnemy.z), Time.deltaTime);
			waveCenter = wavePos = enemyTrans.position;
		}
		if (enemyTrans.position.x >= SingletonMono<ScenceConfig>.instance.posEnterZone.position.x) {
			isRanger = false;
		}
			if (isRanger || parent.playerTrans.position.x+9.8f > enemyTrans.position.x) {
				isRanger = true;
				timeSin += Time.deltaTime;
				switch (changeMove) {
				case 0:
					wavePos.x += horSpeed * 2.4f * Time.deltaTime;
					wavePos.y = waveCenter.y + Mathf.Sin (timeSin * Mathf.Abs (verSpeed) * 8) *camplitude;
					break;
				case 1:
					wavePos.x =waveCenter.x+ Mathf.Sin(timeSin * Mathf.Abs(horSpeed) * 8) * camplitude;
					wavePos.y += verSpeed * 2.4f * Time.deltaTime;
					break;
				}
				// Crossing a bound reverses that axis before clamping, so the drone bounces back
				// from the edge.
				if (wavePos.x < -3 || wavePos.x > 6) {
					horSpeed = -horSpeed;
				}
					
				if (wavePos.y < -2 || wavePos.y > 2) {
					verSpeed = -verSpeed;
				}
				wavePos = new Vector3 (Mathf.Clamp (wavePos.x, -3, 6), Mathf.Clamp (wavePos.y, -2, 2), 0);
				enemyTrans.position = wavePos;
				if (timeSin >= delayTime) {
					parent.GoToState (parent.moveState);
					// OnEnter resets neither timeSin nor timeAttack, so they are cleared here;
					// timeAttack carries across re-entries until an attack.
					timeSin = 0;
				}
				timeAttack += Time.deltaTime;
				if (timeAttack >= parent.config.atk_speed) {
					parent.GoToState (parent.idleState);
					timeSin = 0;
					timeAttack = 0;
				}
		  }
		parent.CheckEnterGameZone();

		base.OnUpdate ();
	}

	public override void OnExit ()
	{
		parent.audioSource.loop = false;
		// To prevent some problem.
		parent.isStart = false;
		parent.dataBiding.Move = false;
		base.OnExit ();
	}
	
}
