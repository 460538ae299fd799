using PathologicalGames;
using UnityEngine;

public class WeaponBehaviourEQGun : WeaponBehaviour {

	// Use this for initialization
	public override void StartWeapon ()
	{
		useLaser = false;
		if (!PoolManager.Pools ["PoolBulletEQGun"].prefabPools.ContainsKey (prefabProjectile.name)) {
			var pre = new PrefabPool (this.prefabProjectile);
			pre.preloadAmount = this.clipSize ;
			pre.limitAmount =this.clipSize*2;
			pre.limitInstances = true;
			pre.limitFIFO = true;
			pre.cullDespawned = false;
			PoolManager.Pools ["PoolBulletEQGun"].CreatePrefabPool (pre);
		}

		if (!PoolManager.Pools ["PoolBulletEQGun"].prefabPools.ContainsKey (gunImpactPrefab.name)) {
			var pre = new PrefabPool (this.gunImpactPrefab);
			pre.preloadAmount = this.clipSize;
			pre.limitAmount = this.clipSize * 2;
			pre.limitInstances = true;
			pre.limitFIFO = true;
			pre.cullDespawned = false;
			PoolManager.Pools ["PoolBulletEQGun"].CreatePrefabPool (pre);
		}
		poolBullet = PoolManager.Pools ["PoolBulletEQGun"];
		SetGoAlgorithm (new IAlgorithmEQGun(this));
		base.StartWeapon ();
	}

	public override void FireBulletHandle (Vector3 _currentTargetPosition)
	{
		shootSource.Play ();
		totalBullets--;
		weaponButton.CurrentBullet = this.totalBullets;
		if (totalBullets <= 0) {
			PlayerControl.instance.weaponController.ChangeToDefaultGun ();
		}
		SingletonMono<DataController>.instance.DecreaseWeaponBullet (weaponID);
		var direction = _currentTargetPosition - posSpawnBullet;
		hitTime = Vector3.Distance (_currentTargetPosition, posSpawnBullet) / bulletSpeed;
		ialgorithm.FireBullet (direction, _currentTargetPosition);

		base.FireBulletHandle (_currentTargetPosition);
	}
	public override void ReloadHandle ()
	{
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
