/*
 * Drives a drone-type enemy through a state machine of five state objects, each registered and
 * given this controller as parent in Awake. Settup starts it moving, damage hooks switch it to the
 * light or die state, and JumpBack knocks it back with a tween. OnFreeze saves the animation
 * speed, and LateUpdateSystem counts the freeze down, halting animation and tweens until it runs
 * out.
 */
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class DroneEControl : EnemyControl{
	public Vector3 posShoot;
	public Bone gunBone;
	// Animation
	public DroneEDataBiding dataBiding;
	// state
	public FSM_DEIdleState idleState;
	public FSM_DEMoveState moveState;
	public FSM_DEAttackState attackState;
	public FSM_DEDieState dieState;
	public FSM_DELightState lightState;

	private void Awake(){
		anim = gameObject.GetComponent<SkeletonAnimation> ();
		// Set up animation
		dataBiding.SetupAnim (anim);
		// Attack state
		AddState (attackState);
		attackState.parent = this;
		// Idle state
		AddState (idleState);
		idleState.parent = this;
		// Move State
		AddState (moveState);
		moveState.parent = this;
		// Die State
		AddState (dieState);
		dieState.parent = this;

		AddState (lightState);
		lightState.parent = this;
	}

	void Start(){
		gunBone = anim.skeleton.FindBone ("Fire");
	}

	public override void Settup (ConfigEnemyRecord config_)
	{
		base.Settup (config_);
		GoToState (moveState);
	}

	public override Vector3 SetRandom(int y_, ConfigLayerRecord configLayer_){
		// For y_ 1 and distanceLine 0.5 this gives a height of 1 * 0.5 * 2 + 1.85 = 2.85.
		Vector3 posY = new Vector3(0,y_*configLayer_.distanceLine*2+1.85f,0);
		return posY;
	}
    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        base.OnApplyDamage(damage, typeBody, _canHeadshot, _damageType);
    }
	public override void LightDamage (float damage, float _timeEffect)
	{
		if (timerHit >= _timeEffect) {
			GoToState (lightState);
		}
		base.LightDamage (damage, _timeEffect);
	}

	public override void OnDamage (float damage, DamageType damageType = DamageType.Normal)
	{
		base.OnDamage (damage,damageType);
		// The isDie check keeps a later lethal hit from re-entering the die state.
		if (currentHP <= 0 && !isDie) {
			GoToState (dieState);
		}
	}

	public override void OnFreeze (float timeFreeze_)
	{
		// The speed is saved before the base call so that LateUpdateSystem can restore the
		// pre-freeze speed.
		tempTimeScale = dataBiding.anim.timeScale;
		base.OnFreeze (timeFreeze_);
		isFrezee = true;
	}

	public override void LateUpdateSystem ()
	{
		if (isFrezee) {
			timeFreeze -= Time.deltaTime;
			if (timeFreeze > 0) {

				// Die and light animations keep playing while frozen; returning here also skips
				// base.LateUpdateSystem for that frame.
				if (CurrentState == dieState || CurrentState == lightState) {
					return;
				}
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

				if (tween != null) {
					tween.Play ();
				}
			}
		}
		base.LateUpdateSystem ();
	}

	public override void OnDead ()
	{
		base.OnDead ();
	}
	public override void CheckEnterGameZone ()
	{
		base.CheckEnterGameZone ();
	}

	public override void JumpBack (int _value)
	{
		isStart = false;
		// The drone hops 0.75 units right, 0.25 high, over 0.2 s; if it is not on target
		// afterwards, it slides there in 0.075 s.
		float jumpDistance = .75f;
		Transform transCurrent = transform;
		Vector3 target = new Vector3 (transCurrent.position.x + jumpDistance, transCurrent.position.y, 0);
		transCurrent.DOJump (target, 0.25f, 1, .2f).SetEase (Ease.OutQuart).OnComplete (delegate() {
			isStart = true;
			if (transCurrent.position != target) {
				transCurrent.DOMove(target,jumpDistance/10,false);
			}
			if(CurrentState != dieState)
			GoToState(CurrentState);
		});
	}
}
