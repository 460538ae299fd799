/*
 * Controls the moving eye enemy: it wires its five FSM states to itself, owns the gun bones, beam
 * renderers and impact objects that the attack state animates, and adds freeze, light-hit and
 * knockback handling on top of EnemyControl. A freeze pauses both the Spine animation and
 * whichever tween the current state stored in tween.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class MovingEyeControl : EnemyControl {
	public Bone gunBone1;
	public Bone gunBone2;

	public MovingEyeDataBiding dataBiding;

	public FSM_MEAttackState attackState;
	public FSM_MEIdleState idleState;
	public FSM_MEMoveState moveState;
	public FSM_MEDieState dieState;
	public FSM_MELightState lightState;

	public Transform transStartLine1;
	public Transform transEndLine1;
	public Transform transStartLine2;
	public Transform transEndLine2;
	public LineRenderer lineRender1;
	public LineRenderer lineRender2;
	public GameObject impactStart1;
	public GameObject impactEnd1;
	public GameObject impactStart2;
	public GameObject impactEnd2;

	void Awake () {
		anim = gameObject.GetComponent<SkeletonAnimation>();
		dataBiding.SetupAnim (anim);

		// States reach the bones, renderers and dataBiding through parent, so it is set right
		// after each state is registered.
		AddState (attackState);
		attackState.parent = this;
		AddState (idleState);
		idleState.parent = this;
		AddState (moveState);
		moveState.parent = this;
		AddState (dieState);
		dieState.parent = this;
		AddState (lightState);
		lightState.parent = this;
		lineRender1.enabled = false;
		lineRender2.enabled = false;
		impactStart1.SetActive (false);
		impactStart2.SetActive (false);
		impactEnd1.SetActive (false);
		impactEnd2.SetActive (false);
		lineRender1.sortingOrder = 19;
		lineRender2.sortingOrder = 19;
	}

	void Start () {
		// Bones are looked up in Start, after Awake has fetched the SkeletonAnimation; Fire feeds
		// the first beam and Fire2 the second.
		gunBone1 = anim.skeleton.FindBone("Fire");
		gunBone2 = anim.skeleton.FindBone("Fire2");
	}

	public override void Settup (ConfigEnemyRecord config_) {
		base.Settup (config_);
			GoToState (moveState);
	}

	public override Vector3 SetRandom (int y_, ConfigLayerRecord configLayer_) {
		// Only the spawn height varies: y_ 1 with distanceLine 0.5 gives y 2.85, while x and z
		// stay 0.
		return new Vector3 (0, y_ * configLayer_.distanceLine * 2 + 1.85f, 0);
	}

	public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal) {
		base.OnApplyDamage (damage, typeBody, _canHeadshot, _damageType);
	}

	public override void LightDamage (float damage, float _timeEffect) {
		// The light reaction is skipped during an attack, which keeps the beam chain from being
		// cut off, and while timerHit is below _timeEffect.
		if (timerHit >= _timeEffect && CurrentState != attackState) {
			GoToState(lightState);
		}
		base.LightDamage (damage, _timeEffect);
	}

	public override void OnDamage(float damage, DamageType damageType = DamageType.Normal) {
		base.OnDamage (damage, damageType);
		if (currentHP <= 0f && !isDie) {
			GoToState (dieState);
		}
	}

	public override void OnFreeze(float timeFreeze_) {
		// The current timeScale is saved before freezing so it can be restored when timeFreeze
		// runs out.
		tempTimeScale = dataBiding.anim.timeScale;
		base.OnFreeze(timeFreeze_);
		isFrezee = true;
	}
	public override void LateUpdateSystem() {
		if (isFrezee) {
			timeFreeze -= Time.deltaTime;
			if (timeFreeze > 0f) {
				// In the die or light state the freeze is not applied, and this early return also
				// skips base.LateUpdateSystem for that frame.
				if (CurrentState == dieState || CurrentState == lightState)
					return;
				if (dataBiding.anim.timeScale != 0) {
					dataBiding.anim.timeScale = 0;
				}
				if (isStart) {
					isStart = false;
				}
				if (tween != null) {
					tween.Pause ();
				}
			} else {
				dataBiding.anim.timeScale = tempTimeScale;
				isStart = true;
				isFrezee = false;
				if(tween != null){
					tween.Play();
				}
			}
		}
		base.LateUpdateSystem ();
	}

	public override void OnDead () {
		base.OnDead ();
	}

	public override void AttackByAnim() {
		base.AttackByAnim ();
	}

	public override void CheckEnterGameZone() {
		base.CheckEnterGameZone ();
	}

	public override void JumpBack(int _value) {
		isStart = false;
		float jumpDistance = 0.75f;
		Transform transCurrent = transform;
		Vector3 target = new Vector3 (transCurrent.position.x + jumpDistance, transCurrent.position.y, 0f);
		transCurrent.DOJump(target,0.25f,1,0.2f).SetEase(Ease.OutQuart).OnComplete(()=>{
			isStart = true;
			// The jump can end short of the target, so a 0.075 s move finishes it.
			if(transCurrent.position != target){
				transCurrent.DOMove(target, jumpDistance/10);
			}
			// Re-entering the current state restarts it after the knockback.
			if(CurrentState != dieState){
				GoToState(CurrentState);
			}
		});
	}
}
