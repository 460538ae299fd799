/*
 * Bow weapon. Pooled arrows are fired straight at the target through IAlgorithmBow. The player's
 * sprite swaps to the empty bow after each shot and back to the bow with a bolt on reload.
 */
using PathologicalGames;
using UnityEngine;

public class WeaponBehaviourBow : WeaponBehaviour {

	public string nameBowOnly;
	// Use this for initialization
	public override void StartWeapon ()
	{
		useLaser = false;
		// The arrow prefab is registered once per pool, with one clip preloaded and a FIFO cap of
		// two clips.
		if (!PoolManager.Pools ["PoolBulletBow"].prefabPools.ContainsKey (prefabProjectile.name)) {
			var pre = new PrefabPool (this.prefabProjectile);
			pre.preloadAmount = this.clipSize ;
			pre.limitAmount =this.clipSize*2;
			pre.limitInstances = true;
			pre.limitFIFO = true;
			pre.cullDespawned = false;
			PoolManager.Pools ["PoolBulletBow"].CreatePrefabPool (pre);
		}
		poolBullet = PoolManager.Pools ["PoolBulletBow"];
		SetGoAlgorithm (new IAlgorithmBow(this));
		base.StartWeapon ();
	}

	public override void FireBulletHandle (Vector3 _currentTargetPosition)
	{
		shootSource.Play ();
		totalBullets--;
		weaponButton.CurrentBullet = this.totalBullets;
		SingletonMono<DataController>.instance.DecreaseWeaponBullet (weaponID);
		// Swaps the sprite before any switch to the default gun below, so the default gun's change
		// comes last.
		ChangeToBowOnly ();
		if (totalBullets <= 0) {
			PlayerControl.instance.weaponController.ChangeToDefaultGun ();
		}
		// No random spread here, unlike the bazooka: the direction points exactly at the target.
		var direction = _currentTargetPosition - posSpawnBullet;
		hitTime = Vector3.Distance (_currentTargetPosition, posSpawnBullet) / bulletSpeed;
		ialgorithm.FireBullet (direction, _currentTargetPosition);
		base.FireBulletHandle (_currentTargetPosition);
	}
	public override void ReloadHandle ()
	{
		// Loads a full clip while more rounds remain than fit. Otherwise it loads all that is left
		// and disables further reloads.
		if (totalBullets > clipSize) {
			bulletsInMagazine = clipSize;
		} else {
			bulletsInMagazine = totalBullets;
			canReload = false;
		}
		// The bolt sprite returns only once the magazine is refilled.
		ChangeToBowWithBolt ();
		isReloading = false;
	}
	public override void PlayReLoadSound ()
	{
		reloadSource.Play ();
		base.PlayReLoadSound ();
	}

	private void ChangeToBowWithBolt()
	{
		PlayerControl.instance.ChangeGun (nameImagegun, false);
	}
	private void ChangeToBowOnly()
	{
		PlayerControl.instance.ChangeGun (nameBowOnly, false);
	}
	public override void UpdateBulletDrop (int value)
	{
		base.UpdateBulletDrop (value);
	}
}
