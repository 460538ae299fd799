/*
 * Moves the zombie sideways on each physics step, turning back at x 6.5 and 0.5, slows its
 * animation by parent.slow, and switches to attack once time reaches config.atk_speed.
 */
using UnityEngine;

[System.Serializable]
public class FSM_MZMoveState : FSMState {

	public MommyZombieControl parent;

	Transform enemyTrans;
	float time;
	float randMove;
	float tempTimeScale;

	public override void OnEnter () {
		parent.dataBiding.Move = true;
		parent.isStart = true;
		parent.PlaySound(parent.moveSound);
		parent.audioSource.loop = true;
			if (parent.dataBiding.anim.timeScale == 0f) {
				parent.dataBiding.anim.timeScale = 1f;
			}
		enemyTrans = parent.transform;
		// randMove grows by atk_speed/1.9 on each entry and is reset only when the attack fires,
		// so each re-entry pushes the next check later.
		randMove = randMove + parent.config.atk_speed/1.9f;
		if(Random.Range (0, 100)%2 == 0){
			parent.speedMove = -parent.speedMove;
		}
		tempTimeScale = parent.dataBiding.anim.timeScale;
		base.OnEnter ();
	}

	public override void OnFixedUpdate () {
		Vector3 posEnemy = enemyTrans.position;
		// Lerp with t = fixedDeltaTime moves x by speedMove * t per step; speedMove 1 with t 0.02
		// shifts it 0.02 to the left.
		enemyTrans.position = Vector3.Lerp(posEnemy, new Vector3(posEnemy.x - parent.speedMove, posEnemy.y, posEnemy.z), Time.fixedDeltaTime);
		if (parent.dataBiding.anim.timeScale != tempTimeScale - parent.slow / 100) {
				parent.dataBiding.anim.timeScale = tempTimeScale - parent.slow / 100;
			}
		parent.CheckEnterGameZone();
		// Past x 6.5 the direction is forced leftward and the timers are skipped until the zombie
		// is back in range.
		if (enemyTrans.position.x >= 6.5f) {
			parent.speedMove = Mathf.Abs(parent.speedMove);
			return;
		} else {
			time += Time.deltaTime;
			if(time >= parent.config.atk_speed){
				parent.GoToState(parent.attackState);
				time = 0;
				randMove = 0;
			}else if(time >= randMove){
				parent.GoToState(parent.moveState);
			}
		}
		if (enemyTrans.position.x < 0.5f) {
			parent.speedMove = -Mathf.Abs(parent.speedMove);
		}
		base.OnFixedUpdate ();
	}

	public override void OnExit () {
		parent.audioSource.loop = false;
		// Adds back the slowdown applied in OnFixedUpdate.
		parent.dataBiding.anim.timeScale+= parent.slow / 100;
		parent.isStart = false;
		parent.dataBiding.Move = false;
		base.OnExit ();
	}
}
