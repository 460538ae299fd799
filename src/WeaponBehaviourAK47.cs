/*
 * Concrete gun: StartWeapon prepares the bullet and impact pools and hands shots to
 * IAlgorithmAK47. Each shot scatters the aim by the current accuracy, spends a round from the
 * reserve and times the bullet's flight, and ReloadHandle refills the magazine from the reserve.
 */
using PathologicalGames;
using UnityEngine;

public class WeaponBehaviourAK47 : WeaponBehaviour
{
	public override void StartWeapon()
	{
		useLaser = false;
		// Pools are registered only once per prefab name, so several instances share them; their
		// sizes come from clipSize, so clipSize must be set before this runs.
		if (!PoolManager.Pools["PoolBulletAK47"].prefabPools.ContainsKey(prefabProjectile.name))
		{
			PrefabPool prefabPool = new PrefabPool(prefabProjectile);
			prefabPool.preloadAmount = clipSize;
			prefabPool.limitAmount = clipSize * 2;
			prefabPool.limitInstances = true;
			prefabPool.limitFIFO = true;
			prefabPool.cullDespawned = false;
			PoolManager.Pools["PoolBulletAK47"].CreatePrefabPool(prefabPool);
		}
		if (!PoolManager.Pools["PoolBulletAK47"].prefabPools.ContainsKey(gunImpactPrefab.name))
		{
			PrefabPool impactPool = new PrefabPool(gunImpactPrefab);
			impactPool.preloadAmount = clipSize;
			impactPool.limitAmount = clipSize * 2;
			impactPool.limitInstances = true;
			impactPool.limitFIFO = true;
			impactPool.cullDespawned = false;
			PoolManager.Pools["PoolBulletAK47"].CreatePrefabPool(impactPool);
		}
		poolBullet = PoolManager.Pools["PoolBulletAK47"];
		SetGoAlgorithm(new IAlgorithmAK47(this));
		base.StartWeapon();
	}

	public override void FireBulletHandle(Vector3 _currentTargetPosition)
	{
		shootSource.Play();
		float distance = Vector2.Distance(_currentTargetPosition, posSpawnBullet);
		// Spread grows with inaccuracy and distance: at accuracy 80, viewport drop 0.1 and 10
		// units, (20 * 0.1 / 20) * 10 = 1, so x varies by ±1 and y by ±0.5.
		float spread = (100f - currentAccuracy) * accuracyViewportDrop / 20f * distance;
		float offsetX = 0f;
		float offsetY = 0f;
		offsetX += Random.Range(0f - spread, spread);
		offsetY += Random.Range(0f - spread, spread);
		Vector3 aimPoint = new Vector2(_currentTargetPosition.x + offsetX, _currentTargetPosition.y + offsetY / 2f);
		totalBullets--;
		weaponButton.CurrentBullet = totalBullets;
		SingletonMono<DataController>.instance.DecreaseWeaponBullet(weaponID);
		// Spending the last round switches to the default gun, but the shot below is still fired.
		if (totalBullets <= 0)
		{
			PlayerControl.instance.weaponController.ChangeToDefaultGun();
		}
		Vector3 direction = aimPoint - posSpawnBullet;
		// hitTime must be set before FireBullet, which uses it as the tween duration: 10 units at
		// speed 20 take 0.5 seconds.
		hitTime = Vector3.Distance(aimPoint, posSpawnBullet) / bulletSpeed;
		ialgorithm.FireBullet(direction, aimPoint);
		base.FireBulletHandle(_currentTargetPosition);
	}

	public override void ReloadHandle()
	{
		// totalBullets includes loaded rounds, so a total of 25 with a clip of 30 loads 25 and
		// clears canReload.
		if (totalBullets > clipSize)
		{
			bulletsInMagazine = clipSize;
		}
		else
		{
			bulletsInMagazine = totalBullets;
			canReload = false;
		}
		isReloading = false;
	}

	public override void PlayReLoadSound()
	{
		reloadSource.Play();
		base.PlayReLoadSound();
	}

	public override void UpdateBulletDrop(int value)
	{
		base.UpdateBulletDrop(value);
	}
}
