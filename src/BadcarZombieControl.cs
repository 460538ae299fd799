/*
 * Drives an enemy car that carries two riders. Awake wires up the Spine animation and five FSM
 * states. Settup spawns the riders as idle, disabled children and then starts the move state. When
 * the attack or die state calls ActionJump, the riders detach once, jump to random lanes, and
 * there start moving on their own. OnDamage and LightDamage switch to the die and light states.
 * The freeze overrides pause the animation and tween until timeFreeze runs out, then restore the
 * saved time scale.
 */
using System;
using Spine.Unity;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BadcarZombieControl : EnemyControl, IZombie {

	/// <summary>
	/// The data binding of enemy.
	/// </summary>
	public BadcarZombieDataBiding dataBiding;

	/// <summary>
	/// The attack state.
	/// </summary>
	public FSM_BZAttackState attackState;

	/// <summary>
	/// The idle state.
	/// </summary>
	public FSM_BZIdleState idleState;

	/// <summary>
	/// The move state.
	/// </summary>
	public FSM_BZMoveState moveState;

	/// <summary>
	/// The die state.
	/// </summary>
	public FSM_BZDieState dieState;

	/// <summary>
	/// The light state.
	/// </summary>
	public FSM_BZLightState lightState;

	/// <summary>
	/// Riders still attached to the car; ActionJump empties it, after which the freeze loops have
	/// nothing to touch.
	/// </summary>
	public List<DancingZombieControl> lsEnemyControlSub;
	/// <summary>
	/// Set by the first ActionJump so that later calls from the attack or die state do nothing.
	/// </summary>
	private bool isActionJump;
	/// <summary>
	/// Holds the rider record from the last SetupEnemySub call; ActionJump's landing callback reads
	/// it again for SettupTransSorting.
	/// </summary>
	private ConfigEnemyRecord configEnemy;
	private Transform transEnemy;
	public AudioClip hornSound;
	private int numEnemySub = 2;
	private int enemyIdSub = 31;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// The animation must be handed to dataBiding before any state is entered, because every
		// dataBiding setter calls anim.state.
		this.anim = gameObject.GetComponent<SkeletonAnimation> ();
		this.dataBiding.SetupAnim (anim);
		// Each state dereferences parent in OnEnter, so parent must be set before Settup calls
		// GoToState.
		AddState (idleState); idleState.parent = this;
		AddState (attackState); attackState.parent = this;
		AddState (dieState); dieState.parent = this;
		AddState (lightState); lightState.parent = this;
		AddState (moveState); moveState.parent = this;

		lsEnemyControlSub = new List<DancingZombieControl> ();
	}

	/// <summary>
	/// Settup the data
	/// </summary> 
	public override void Settup(ConfigEnemyRecord config_) {
		base.Settup (config_);
		// Cached before the riders are spawned, because SetupEnemySub parents them to it and
		// ActionJump measures from it.
		transEnemy = this.transform;
		for (int i = 0; i < numEnemySub; i++) {
			SetupEnemySub (i);
		}
		GoToState (moveState);
	}

	private void SetupEnemySub(int i) {
		//Summon enemy
		configEnemy = ConfigManager.configEnemy.GetRecord (enemyIdSub);
		// The prefab is loaded from Resources under "Enemy/" plus the record's name, then
		// instantiated.
		GameObject enemyAddObject = Instantiate(Resources.Load ("Enemy/" + configEnemy.name, typeof(GameObject))) as GameObject;
		Transform trans = enemyAddObject.transform;
		trans.SetParent (transEnemy);
		trans.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		trans.localPosition = new Vector3 (1.85f, 0.55f, 0);
		DancingZombieControl enemyControl = enemyAddObject.GetComponent<DancingZombieControl> ();
		enemyControl.isEnterGameZone = true;
		// Riders draw just behind the car and behind each other; with the car at order 10, rider 0
		// gets 9 and rider 1 gets 8.
		enemyControl.render.sortingOrder = render.sortingOrder - (i + 1);
		enemyControl.dataBiding.Idle = true;
		enemyControl.PlaySound (enemyControl.moveSound);
		// The rider's move sound loops while it rides; ActionJump turns looping off.
		enemyControl.audioSource.loop = true;
		// The rider's own component stays off while it is carried and is re-enabled in
		// ActionJump's landing callback.
		enemyControl.enabled = false;
		lsEnemyControlSub.Add (enemyControl);
		// Each rider is counted in the wave of whichever mission manager is active and registered
		// with DataMissionManager as a separate enemy.
		if (SingletonMono<GameManager>.instance.isDailyMission) {
			SingletonMono<ControlDailyMission>.instance.numberOfEnemiesInAWave++;
		} else {
			SingletonMono<ControlMissionManager>.instance.numberOfEnemiesInAWave++;
		}
		SingletonMono<DataMissionManager>.instance.AddEnemy (enemyControl);
	}

	public void ActionJump() {
		if (!isActionJump) {
			foreach (DancingZombieControl enemy in lsEnemyControlSub) {
				Transform trans = enemy.transform;
				enemy.audioSource.loop = false;
				// Detaching first means the car's later movement or death no longer carries the
				// rider along.
				trans.SetParent (null);
				trans.DOScale (new Vector3(0.35f, 0.35f, 0.35f), 0.5f);
				// The integer Range excludes its maximum, so the lane is 0 to numberLine - 1.
				int line = UnityEngine.Random.Range (0, configLayer.numberLine);
				// The x lands between 0.5 behind and 2.5 ahead of the car; for example, lane 2
				// with distanceLine 1.2 gives y = 2 × 1.2 - 3.6 = -1.2.
				Vector3 pos = new Vector3 (UnityEngine.Random.Range (transEnemy.position.x - 0.5f, transEnemy.position.x + 2.5f), line * configLayer.distanceLine - 3.6f, 0f);
				float distance = Vector3.Distance (pos, transEnemy.position);
				// The duration scales with distance, at about 4 units a second; a landing spot 6
				// units away gives a 1.5 s jump with one hop of power 1.
				trans.DOJump (pos, 1f, 1, distance / 4f).SetEase (Ease.Linear).OnComplete (() => {
					// Snaps to the exact target if the jump ends off it.
					if (trans.position != pos) {
						trans.DOMove (pos, 0.1f);
					}
					enemy.enabled = true;

					// Update sort layer
					int numLineInver = configLayer.numberLine - line;
					enemy.render.sortingOrder = UnityEngine.Random.Range (2 * numLineInver - 1, 2 * numLineInver + 1);
					enemy.SettupTransSorting (configEnemy, pos, numLineInver);

					// Update count effect
					enemy.UpdateFrezee (this);

					//Update State
					enemy.dataBiding.Idle = false;
					enemy.GoToState (enemy.moveState);
				});
			}
			// The closures captured each rider, so clearing the list here leaves the pending
			// landings intact.
			lsEnemyControlSub.Clear ();
			isActionJump = true;
		}
	}
	/// <summary>
	/// Raises the apply damage event.
	/// </summary>
	/// <param name="damage">Damage.</param>
	/// <param name="typeBody">Type body.</param>
	public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal) {
		base.OnApplyDamage (damage, typeBody, _canHeadshot, _damageType);
	}

	public override void LightDamage (float damage, float _timeEffect)
	{
		// The switch to the light state happens only when timerHit has reached _timeEffect, and it
		// happens before the base call.
		if (timerHit >= _timeEffect) {
			GoToState (lightState);
		}
		base.LightDamage (damage, _timeEffect);
	}

	/// <summary>
	/// Raises the damage event.
	/// </summary>
	/// <param name="damage">Damage.</param>
	public override void OnDamage(float damage, DamageType damageType = DamageType.Normal) {
		base.OnDamage (damage, damageType);

		// The isDie check keeps further damage from re-entering the die state once FSM_BZDieState
		// has set it.
		if (currentHP <= 0 && !isDie) {
			GoToState (dieState);
		}
	}

	/// <summary>
	/// Raises the freeze event.
	/// </summary>
	public override void OnFreeze(float timeFreeze_) {
		// The time scale is saved before base.OnFreeze runs, and the thaw branch restores it.
		tempTimeScale = dataBiding.anim.timeScale;
		base.OnFreeze (timeFreeze_);
		isFrezee = true;
		// Writing false to Idle only clears the flag; the setter plays no animation for false.
		foreach (DancingZombieControl enemy in lsEnemyControlSub) {
			enemy.enabled = true;
			enemy.dataBiding.Idle = false;
			enemy.enabled = false;
		}
	}

	public override void LateUpdateSystem() {
		if (isFrezee) {
			// The countdown runs once per LateUpdateSystem call for as long as isFrezee is set.
			timeFreeze -= Time.deltaTime;
			if (timeFreeze > 0f) {
				// The die and light states keep animating during a freeze; the other states have
				// their animation stopped and their tween paused.
				if (CurrentState == dieState || CurrentState == lightState) {
					return;
				}
				if (dataBiding.anim.timeScale != 0.0f) {
					dataBiding.anim.timeScale = 0.0f;
				}
				if (isStart) {
					isStart = false;
				}
				if (tween != null) {
					tween.Pause ();
				}
			} else {
				// On thaw the saved scale comes back, attached riders replay their idle loop, and
				// the paused attack or death tween resumes.
				dataBiding.anim.timeScale = tempTimeScale;
				foreach (DancingZombieControl enemy in lsEnemyControlSub) {
					enemy.enabled = true;
					enemy.dataBiding.Idle = true;
					enemy.enabled = false;
				}
				isStart = true;
				isFrezee = false;
				if (tween != null) {
					tween.Play ();
				}
			}
		}
		base.LateUpdateSystem ();
	}

	/// <summary>
	/// Raises the dead event.
	/// </summary>
	public override void OnDead() {
		
		base.OnDead ();
	}

	/// <summary>
	/// Action Attack By Anim.
	/// </summary>
	public override void AttackByAnim() {
		base.AttackByAnim ();
	}

	public override void CheckEnterGameZone() {
		base.CheckEnterGameZone ();
	}
}
