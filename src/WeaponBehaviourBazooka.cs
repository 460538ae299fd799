/*
 * Bazooka weapon. StartWeapon registers the rocket and impact prefabs in the bazooka pool and
 * installs IAlgorithmBazooka. Each shot spends a round, saves the new count and hands the target
 * to the algorithm. ReloadHandle fills the magazine from the remaining total.
 */
using PathologicalGames;
using System;
using UnityEngine;

public class WeaponBehaviourBazooka : WeaponBehaviour {

	// Use this for initialization
	public override void StartWeapon ()
	{
		useLaser = false;
		// The pool outlives the weapon, so each prefab is registered only once. Each preloads one
		// clip's worth, is capped at two clips, and when the cap is hit the oldest instance is
		// reused (FIFO).
		if (!PoolManager.Pools ["PoolBulletBazooka"].prefabPools.ContainsKey (prefabProjectile.name)) {
			var pre = new PrefabPool (this.prefabProjectile);
			pre.preloadAmount = this.clipSize;
			pre.limitAmount = this.clipSize * 2;
			pre.limitInstances = true;
			pre.limitFIFO = true;
			pre.cullDespawned = false;
			PoolManager.Pools ["PoolBulletBazooka"].CreatePrefabPool (pre);
		}

		if (!PoolManager.Pools ["PoolBulletBazooka"].prefabPools.ContainsKey (gunImpactPrefab.name)) {
			var pre = new PrefabPool (this.gunImpactPrefab);
			pre.preloadAmount = this.clipSize;
			pre.limitAmount = this.clipSize * 2;
			pre.limitInstances = true;
			pre.limitFIFO = true;
			pre.cullDespawned = false;
			PoolManager.Pools ["PoolBulletBazooka"].CreatePrefabPool (pre);
		}
		// The pool and algorithm must be assigned before base.StartWeapon and before the first
		// shot, because FireBulletHandle and the rocket read both.
		poolBullet = PoolManager.Pools ["PoolBulletBazooka"];
		SetGoAlgorithm (new IAlgorithmBazooka(this));
		base.StartWeapon ();
	}

	public override void FireBulletHandle (Vector3 _currentTargetPosition)
	{
		shootSource.Play ();
		// Spread grows as accuracy falls. With accuracy 70 and accuracyViewportDrop 0.1, disOffset
		// is 1, so each axis is offset by 0.7 plus a random value in -1..1. The rocket itself is
		// still set up with the exact target.
		var disOffset = ((100f - currentAccuracy) * accuracyViewportDrop) / 3;
		var uncertainX = 0.7f;
		var uncertainY = 0.7f;

		uncertainX = uncertainX + UnityEngine.Random.Range (-disOffset, disOffset);
		uncertainY = uncertainY + UnityEngine.Random.Range (-disOffset, disOffset);
		var aimPoint = (Vector3)new Vector2 (_currentTargetPosition.x + uncertainX, _currentTargetPosition.y + uncertainY);
		totalBullets--;
		weaponButton.CurrentBullet = this.totalBullets;
		SingletonMono<DataController>.instance.DecreaseWeaponBullet (weaponID);
		// The current shot still fires after switching to the default gun when the last round is
		// spent.
		if (totalBullets <= 0) {
			PlayerControl.instance.weaponController.ChangeToDefaultGun ();
		}
		var direction = aimPoint - posSpawnBullet;
		hitTime = Vector3.Distance (_currentTargetPosition, posSpawnBullet) / bulletSpeed;
		ialgorithm.FireBullet (direction, _currentTargetPosition);
		base.FireBulletHandle (_currentTargetPosition);
	}
	public override void ReloadHandle ()
	{
		// With a clip of 4 and 3 rounds left, the magazine gets 3 and reloading stops. Equal
		// counts also take this branch, since the test is strict.
		if (totalBullets > clipSize) {
			bulletsInMagazine = clipSize;
		} else {
			bulletsInMagazine = totalBullets;
			canReload = false;
		}
		isReloading = false;
	}
	public override void PlayReLoadSound ()
	{
		reloadSource.Play ();
		base.PlayReLoadSound ();
	}
	public override void UpdateBulletDrop (int value)
	{
		base.UpdateBulletDrop (value);
	}
}
