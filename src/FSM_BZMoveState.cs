/*
 * Move state for the zombie car. It slides left at speedMove and reduces the animation speed by
 * the slow percentage. A single horn sounds near range, and in range the state switches to attack.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_BZMoveState : FSMState
{
	[NonSerialized]
	public BadcarZombieControl parent;
	private Transform enemyTrans;
	private float tempTimeScale;
	private bool isHorn;

	public FSM_BZMoveState() {}
	public override void OnEnter()
	{
		parent.dataBiding.Move = true;
		parent.isStart = true;
		parent.PlaySound (parent.moveSound);
		parent.audioSource.loop = true;
		if (parent.dataBiding.anim.timeScale == 0.0f)
		{
			parent.dataBiding.anim.timeScale = 1.0f;
		}
		enemyTrans = parent.transform;
		// This is read after a zero time scale is reset to 1, so the slow adjustment starts from a
		// running scale.
		tempTimeScale = parent.dataBiding.anim.timeScale;
		base.OnEnter();
	}

	public override void OnFixedUpdate() {
		Vector3 pos = enemyTrans.position;
		// Lerping with t = fixedDeltaTime moves speedMove × fixedDeltaTime per physics step;
		// speedMove 2 at 0.02 s gives 0.04 units.
		enemyTrans.position = Vector3.Lerp(
			pos, 
			new Vector3(pos.x - parent.speedMove, pos.y, pos.z), 
			Time.fixedDeltaTime 
		);
		// With tempTimeScale 1 and slow 25 the scale becomes 0.75, and it is rewritten whenever
		// slow changes.
		if (parent.dataBiding.anim.timeScale != (tempTimeScale - (parent.slow / 100.0f))) parent.dataBiding.anim.timeScale = tempTimeScale - (parent.slow / 100.0f);

		if (!isHorn) {
			// The horn triggers 0.8 units ahead of the attack threshold and stops the move sound
			// from looping; isHorn stays set afterwards.
			if (parent.playerTrans.position.x + parent.rangerAttack + 0.8f >= parent.targetBullet.position.x) 
			{ 
				parent.audioSource.loop = false;
				isHorn = true; 
				parent.PlaySound (parent.hornSound);
			}
		}

		if (parent.playerTrans.position.x + parent.rangerAttack >= parent.targetBullet.position.x) {
			parent.GoToState (parent.attackState);
		}
		parent.CheckEnterGameZone ();
		base.OnFixedUpdate();
	}

	public override void OnExit() {
		parent.audioSource.loop = false;
		// This restores the slowed-off portion, so 0.75 goes back to 1.0 when slow is unchanged.
		parent.dataBiding.anim.timeScale += (parent.slow / 100.0f);
		parent.isStart = false;
		parent.dataBiding.Move = false;
		base.OnExit();
	}
}
