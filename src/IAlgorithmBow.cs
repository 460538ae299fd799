using PathologicalGames;
using UnityEngine;

public class IAlgorithmBow : IAlgorithmWeapon {

	private WeaponBehaviourBow weaponBow;
	public IAlgorithmBow (WeaponBehaviourBow weapon_)
	{
		this.weaponBow = weapon_;
	}
	public void DetectEnemies(Vector3 posTarget)
	{
	}
	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		var tr = weaponBow.poolBullet.Spawn (weaponBow.prefabProjectile);
		tr.position = weaponBow.posSpawnBullet;
		direction.Normalize();
		tr.right = direction;
		// Extends the muzzle-to-target line to x = 8. Spawn (0,0) and target (4,1) give y = 2. A
		// target at the spawn's x gives a non-finite y.
		float pos8y = weaponBow.posSpawnBullet.y + (posTarget.y - weaponBow.posSpawnBullet.y) * (8 - weaponBow.posSpawnBullet.x) / (posTarget.x - weaponBow.posSpawnBullet.x);
		// 8 is the x-axis position of the back of the enemy's body. Make sure the arrow isn't too close to the enemy.
		var pos8 = new Vector2 (8f, pos8y);
		int sortingOrder = 0;
		// Targets at or above y -2.55 draw at order 6, lower ones at 12.
		if (posTarget.y >= -2.55f) {
			sortingOrder = 6;
		} else if (posTarget.y < -2.55f) {
			sortingOrder = 12;
		}
		tr.GetComponent<BulletBow> ().render.sortingOrder = sortingOrder;
		tr.GetComponent<BulletBow>().Setup (weaponBow,pos8);
	}
}
