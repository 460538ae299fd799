/*
 * Bazooka firing logic. FireBullet takes a rocket from the weapon's pool and hands it the target,
 * and the rocket then calls DetectEnemies back when it explodes.
 */
using PathologicalGames;
using UnityEngine;
using System.Collections.Generic;

public class IAlgorithmBazooka : IAlgorithmWeapon {

	private WeaponBehaviourBazooka weaponBazooka;
	private LayerMask mask = 768;

	public IAlgorithmBazooka(WeaponBehaviourBazooka weapon_)
	{
		this.weaponBazooka = weapon_;
	}
	public void DetectEnemies(Vector3 posTarget)
	{
		// Both lists are cleared on every call. Only the big-area list is refilled, with every
		// mask collider overlapping a circle of radiusEffect, so the small list stays empty.
		weaponBazooka.lsObjectOnDamageInBigArea.Clear ();
		weaponBazooka.lsObjectOnDamageInSmallArea.Clear ();
		var arrCol = Physics2D.OverlapCircleAll (new Vector2 (posTarget.x, posTarget.y), weaponBazooka.radiusEffect, mask);
		weaponBazooka.lsObjectOnDamageInBigArea.AddRange (arrCol);
	}
	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		var tr = weaponBazooka.poolBullet.Spawn (weaponBazooka.prefabProjectile);
		tr.position = weaponBazooka.posSpawnBullet;
		direction.Normalize();
		tr.GetComponent<BulletBazooka>().Setup (posTarget,weaponBazooka);

	}
}
