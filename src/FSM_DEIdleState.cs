/*
 * Flies the drone between its patrol and attack positions, alternating on each entry through
 * posOrigin. While posOrigin holds its x = -10 marker, the state picks a random return point and
 * flies to a random spot in x -2..-1, y 1..2, then attacks. On the next entry it flies back to
 * that point, resets the marker and resumes moving.
 */
using System;
using UnityEngine;
using DG.Tweening;
[Serializable]
public class FSM_DEIdleState : FSMState {
	[SerializeField]
	public DroneEControl parent;
	private Transform enemyTrans;
	private float distance;
	Vector3 posOrigin = new Vector3(-10,0,0);
	public override void OnEnter ()
	{
		parent.dataBiding.Idle = true;
		parent.audioSource.loop = true;
		if (parent.dataBiding.anim.timeScale == 0) {
			parent.dataBiding.anim.timeScale = 1;
		}
		enemyTrans = parent.transform;
		if(posOrigin.x != -10){

			distance = Vector3.Distance(enemyTrans.position,posOrigin);
		    parent.PlaySound(parent.moveSound);
			// The duration is distance over speed, which keeps the speed constant: 3 units at
			// speed 1.5 take 2 s.
			parent.tween = enemyTrans.DOMove(posOrigin, distance/parent.config.speed, false).OnComplete (delegate() {
				parent.GoToState(parent.moveState);
				posOrigin = new Vector3(-10,0,0);
			});
		}else{

			posOrigin =	new Vector3(UnityEngine.Random.Range(-3f,6.8f),UnityEngine.Random.Range(-2f,2f),0);
			Vector3 endPos =	new Vector3(UnityEngine.Random.Range(-2f,-1f),UnityEngine.Random.Range(1f,2f),0);
			distance = Vector3.Distance(enemyTrans.position,endPos);
			parent.PlaySound(parent.moveSound);
			parent.tween = enemyTrans.DOMove(endPos, distance/parent.config.speed, false).OnComplete (delegate() {
				parent.GoToState(parent.attackState);
			});
		}

		base.OnEnter ();
	}

	public override void OnExit ()
	{
		parent.audioSource.loop = false;
		// To prevent some problem.
		if (parent.tween != null) {
			parent.tween.Kill ();
		}
		parent.dataBiding.Idle = false;
		base.OnExit ();
	}
}
