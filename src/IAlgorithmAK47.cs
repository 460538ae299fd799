/*
 * Resolves this gun's shots: FireBullet tweens a pooled bullet to the aim point over the weapon's
 * hitTime. Only on arrival does it run DetectEnemies, damage the chosen collider, update the
 * multi-kill achievement and UI, and leave a pooled impact for 0.5 seconds. Hits are therefore
 * judged where enemies stand when the bullet lands, not when it was fired.
 */
using DG.Tweening;
using UnityEngine;

public class IAlgorithmAK47 : IAlgorithmWeapon
{
	private WeaponBehaviourAK47 weaponAK47;

	private LayerMask mask = 768;

	public IAlgorithmAK47(WeaponBehaviourAK47 weapon_)
	{
		weaponAK47 = weapon_;
	}

	public void DetectEnemies(Vector3 posTarget)
	{
		weaponAK47.lsObjectOnDamageInBigArea.Clear();
		weaponAK47.lsObjectOnDamageInSmallArea.Clear();
		Collider2D[] hits = Physics2D.OverlapCircleAll(new Vector2(posTarget.x, posTarget.y), weaponAK47.radiusEffect, mask);
		int hitCount = hits.Length;
		if (hitCount > 0)
		{
			// Keeps only the hit whose parent EnemyControl draws frontmost (highest sortingOrder,
			// with the earlier hit winning ties), so one shot damages at most one enemy; every
			// collider found needs a parent with EnemyControl.
			Collider2D frontmost = hits[0];
			foreach (Collider2D hit in hits)
			{
				if (hit.transform.parent.GetComponent<EnemyControl>().render.sortingOrder > frontmost.transform.parent.GetComponent<EnemyControl>().render.sortingOrder)
				{
					frontmost = hit;
				}
			}
			weaponAK47.lsObjectOnDamageInSmallArea.Add(frontmost);
		}
	}

	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		Transform bullet = weaponAK47.poolBullet.Spawn(weaponAK47.prefabProjectile);
		bullet.position = weaponAK47.posSpawnBullet;
		direction.Normalize();
		bullet.right = direction;
		bullet.DOMove(posTarget, weaponAK47.hitTime).OnComplete(delegate
		{
			DetectEnemies(posTarget);
			foreach (Collider2D enemyCollider in weaponAK47.lsObjectOnDamageInSmallArea)
			{
				enemyCollider.GetComponent<EnemyOnDamage>().ApplyDamage(weaponAK47.currentDamage, true, DamageType.Normal);
			}
			SingletonMono<AchievementManager>.instance.AddProgressToAchievement("AK 47 Expert", SingletonMono<IngameUi>.instance.multiKill);
			SingletonMono<IngameUi>.instance.CheckMultiKill();
			Transform impact = weaponAK47.poolBullet.Spawn(weaponAK47.gunImpactPrefab);
			impact.position = posTarget;
			weaponAK47.poolBullet.Despawn(impact, 0.5f);
			weaponAK47.poolBullet.Despawn(bullet);
		});
	}
}
