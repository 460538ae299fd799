/*
 * Marks the zombie dead, starts its die animation and calls Dead, then after 1.067 s passes it to
 * DataMissionManager.SudEnemy.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_MZDieState : FSMState {

	[SerializeField]
	public MommyZombieControl parent;

	public override void OnEnter () {
		parent.isDie = true;
		parent.dataBiding.Die = true;
			// A freeze can leave timeScale at 0, which would stall the die animation.
			if (parent.dataBiding.anim.timeScale == 0f) {
				parent.dataBiding.anim.timeScale = 1f;
			}
		parent.Dead();
		float timeCount = 0;
		parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 1.067f).OnComplete (() =>
	    {
			SingletonMono<DataMissionManager>.instance.SudEnemy(parent);
	    });
		base.OnEnter ();
	}

	public override void OnExit () {
		if(parent.tween != null ){
			parent.tween.Kill (false);
		}
		parent.dataBiding.Die = false;
	}
}
