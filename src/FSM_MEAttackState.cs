/*
 * Drives the moving eye's attack as one chain of DOTween steps started here: a 0.4 s wind-up, a
 * beam from the first gun bone that grows to a random target, holds and shrinks into it, a 0.15 s
 * pause, the same sequence from the second gun bone at a new target, then a 0.05 s pause before
 * returning to idle. Each step stores its tween in parent.tween, so the freeze code in
 * MovingEyeControl pauses, and OnExit kills, whichever step is running.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_MEAttackState : FSMState {

	[SerializeField]
	public MovingEyeControl parent;

	Transform enemyTrans;
	Vector3 posTarget;

	public override void OnEnter () {
		parent.dataBiding.Attack = true;
		if (parent.dataBiding.anim.timeScale == 0f) {
			parent.dataBiding.anim.timeScale = 1f;
		}
		parent.isBullet = true;
		enemyTrans = parent.transform;
		// The target is picked inside a fixed box, x from -6.2 to -3.8 and y from -2.8 to 0.2, and
		// is reused until the first beam has finished.
		posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f), 0f);
		// timeCount is a dummy value; tweening it from 0 to 1 serves only as a timer whose
		// OnComplete starts the next step.
		float timeCount = 0;
	    parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.4f)
		.OnComplete(() =>
		{
			// The animation runs at half speed while a beam is out and goes back to 1 once that
			// beam is gone.
			parent.dataBiding.anim.timeScale = 0.5f;
			// Gun bone coordinates are skeleton-local, so TransformPoint turns them into world
			// space; both line ends start there, giving a beam of zero length.
			Vector3 startPosition = enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0f));
			parent.transEndLine1.position = startPosition;
			parent.transStartLine1.position = startPosition;
			parent.lineRender1.SetPosition(0, parent.transStartLine1.position);
			parent.lineRender1.SetPosition(1, parent.transEndLine1.position);
			float distance = Vector3.Distance (posTarget, parent.transStartLine1.position);
			parent.impactStart1.SetActive (true);
			parent.impactEnd1.SetActive (true);
			parent.lineRender1.enabled = true;
			// The beam tip travels at 40 units per second, so a distance of 6 takes 0.15 s; each
			// update re-pins the start point to the moving gun bone.
			parent.tween = parent.transEndLine1.DOMove(posTarget, distance / 40,  false).SetEase(Ease.Linear).OnUpdate(() => {
				parent.lineRender1.SetPosition(1, parent.transEndLine1.position);
				parent.lineRender1.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0f)));
			}).OnComplete (() => {
				// AttackByAnim fires when the beam tip reaches the target.
				parent.AttackByAnim();
				// The hold shrinks with distance: for distance 6 it is 0.4 - 0.3 = 0.1 s, with the
				// beam kept attached to the gun.
				parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.4f - distance / 20 ).OnUpdate(() =>{
					parent.lineRender1.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone1.WorldX, parent.gunBone1.WorldY, 0f)));
				}).OnComplete (() =>{
					parent.impactStart1.SetActive(false);
					// The start point then slides to the target at the same speed, so the beam
					// collapses into the impact point.
					parent.tween = parent.transStartLine1.DOMove(posTarget, distance / 40,  false).SetEase(Ease.Linear).OnUpdate(() =>{
						parent.lineRender1.SetPosition(0, parent.transStartLine1.position);
					}).OnComplete(()=>
					{
						parent.lineRender1.enabled = false;
						parent.impactEnd1.SetActive(false);
						parent.dataBiding.anim.timeScale = 1f;
						// Sets the target for the second beam; distance is recomputed from it
						// below.
						posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f), 0f);
						parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.15f).OnComplete (() =>
							{
											parent.dataBiding.anim.timeScale = 0.5f;
											Vector3 startPosition2 = enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0f));
											parent.transEndLine2.position = startPosition2;
											parent.transStartLine2.position = startPosition2;
											parent.lineRender2.SetPosition(0, parent.transStartLine2.position);
											parent.lineRender2.SetPosition(1, parent.transEndLine2.position);
											distance = Vector3.Distance (posTarget, parent.transStartLine2.position);
											parent.impactStart2.SetActive (true);
											parent.impactEnd2.SetActive (true);
											parent.lineRender2.enabled = true;
											parent.tween = parent.transEndLine2.DOMove(posTarget, distance / 40,  false).SetEase(Ease.Linear).OnUpdate(() => {
												parent.lineRender2.SetPosition(1, parent.transEndLine2.position);
												parent.lineRender2.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0f)));
											}).OnComplete (() => {
												parent.AttackByAnim();
												parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.4f - distance / 20 ).OnUpdate(() =>{
													parent.lineRender2.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone2.WorldX, parent.gunBone2.WorldY, 0f)));
												}).OnComplete (() =>{
													parent.impactStart2.SetActive(false);
													parent.tween = parent.transStartLine2.DOMove(posTarget, distance / 40,  false).SetEase(Ease.Linear).OnUpdate(() =>{
														parent.lineRender2.SetPosition(0, parent.transStartLine2.position);
													}).OnComplete(()=>
														{
															parent.lineRender2.enabled = false;
															parent.impactEnd2.SetActive(false);
															parent.dataBiding.anim.timeScale = 1f;
															parent.tween = DOTween.To(()=> timeCount, x=> timeCount = x, 1f , 0.05f).OnComplete (() =>
														        {
															        // Skips the return to idle once isDie is set.
															        if(parent.isDie == false){
																		parent.GoToState(parent.idleState);
																	}
														        });
														});
												});
											});
							});
					});
				});
			});
	    });
		base.OnEnter ();
	}

	/// <summary>
	/// Clears both beams and impacts, then kills the current step with Kill(false), which does not
	/// run its OnComplete, so the rest of the chain never starts.
	/// </summary>
	public override void OnExit () {
		parent.dataBiding.anim.timeScale = 1f;
		parent.lineRender1.enabled = false;
		parent.impactStart1.SetActive (false);
		parent.impactEnd1.SetActive (false);
		parent.lineRender2.enabled = false;
		parent.impactStart2.SetActive (false);
		parent.impactEnd2.SetActive (false);
		if(parent.tween != null ){
			parent.tween.Kill (false);
		}
		parent.dataBiding.Attack = false;
		base.OnExit ();
	}
}
