/*
 * Runs the mommy zombie's single-beam attack as a chain of DOTween timers and moves: a 0.767 s
 * wind-up, then a beam from the gun bone to a random target that grows, holds and collapses, then
 * a 0.4 s pause before switching to the move state. Each step replaces parent.tween, so OnExit can
 * kill the step in progress and stop the chain.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_MZAttackState : FSMState {

	[SerializeField]
	public MommyZombieControl parent;

	Transform enemyTrans;
	Vector3 posTarget;

	public override void OnEnter () {
		parent.dataBiding.Attack = true;
			if (parent.dataBiding.anim.timeScale == 0f) {
				parent.dataBiding.anim.timeScale = 1f;
			}
		parent.isBullet = true;
		enemyTrans = parent.transform;
		posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f), 0f);
		float timeCount = 0;
		parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.767f)
		.OnComplete(() =>
	    {
			parent.dataBiding.anim.timeScale = 0.5f;
			Vector3 startPosition = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0f));
			parent.transEndLine.position = startPosition;
			parent.transStartLine.position = startPosition;
			parent.lineRender.SetPosition(0, parent.transStartLine.position);
			parent.lineRender.SetPosition(1, parent.transEndLine.position);
			float distance = Vector3.Distance (posTarget, parent.transStartLine.position);
			parent.impact.SetActive (true);
			parent.lineRender.enabled = true;
			// The beam tip moves at 60 units per second, so distance 6 takes 0.1 s; the start end
			// follows the gun bone on each update.
			parent.tween = parent.transEndLine.DOMove(posTarget, distance / 60,  false).SetEase(Ease.Linear).OnUpdate(() => {
			parent.lineRender.SetPosition(1, parent.transEndLine.position);
			parent.lineRender.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0f)));
			}).OnComplete (() => {
				parent.AttackByAnim();
				// The hold shrinks with distance: 0.2 - 6/30 gives 0 s for distance 6.
				parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.2f - distance / 30 ).OnUpdate(() =>{
					parent.lineRender.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0f)));
				}).OnComplete (() =>{
					// The impact object stays visible until the beam has fully collapsed.
					parent.tween = parent.transStartLine.DOMove(posTarget, distance / 60,  false).SetEase(Ease.Linear).OnUpdate(() =>{
					parent.lineRender.SetPosition(0, parent.transStartLine.position);
					}).OnComplete(()=>
						{
							parent.lineRender.enabled = false;
							parent.impact.SetActive(false);
							parent.dataBiding.anim.timeScale = 1f;
							parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.4f).OnComplete (() =>
						        {
							        // Returns to moving only if isDie has not been set.
							        if(parent.isDie == false){
										parent.GoToState(parent.moveState);
									}
						        });
						});
				});
			});
	    });
		base.OnEnter ();
	}

	public override void OnExit () {
		parent.dataBiding.anim.timeScale = 1f;
		parent.lineRender.enabled = false;
		parent.impact.SetActive (false);
		// Kill(false) stops the current step without running its OnComplete.
		if(parent.tween != null ){
			parent.tween.Kill (false);
		}
		parent.dataBiding.Attack = false;
		base.OnExit ();
	}
}
