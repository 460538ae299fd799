/*
 * Idles at half animation speed, snarling on about half of entries because Random.Range(0, 2)
 * returns 0 or 1, and switches to the move state after 1.334 s if HP is above zero.
 */
using UnityEngine;

[System.Serializable]
public class FSM_MZIdleState : FSMState {

	[SerializeField]
	public MommyZombieControl parent;

	float time;

	public override void OnEnter () {
		parent.dataBiding.anim.timeScale = 0.5f;
		parent.dataBiding.Idle = true;
		parent.isStart = true;
		if (Random.Range (0, 2) == 0) {
			parent.PlaySound(parent.snarlSound);
		}
		base.OnEnter ();
	}

	public override void OnUpdate () {
		time += Time.deltaTime;
		if (time >= 1.334f && parent.currentHP > 0) {
			parent.GoToState(parent.moveState);
			time = 0;
		}
		base.OnUpdate ();
	}

	public override void OnExit () {
		parent.dataBiding.anim.timeScale = 1f;
		parent.dataBiding.Idle = false;
		parent.isStart = false;
		base.OnExit ();
	}
}
