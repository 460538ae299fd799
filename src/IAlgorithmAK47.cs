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
		Collider2D[] array = Physics2D.OverlapCircleAll(new Vector2(posTarget.x, posTarget.y), weaponAK47.radiusEffect, mask);
		int num = array.Length;
		if (num > 0)
		{
			Collider2D collider2D = array[0];
			Collider2D[] array2 = array;
			foreach (Collider2D collider2D2 in array2)
			{
				if (collider2D2.transform.parent.GetComponent<EnemyControl>().render.sortingOrder > collider2D.transform.parent.GetComponent<EnemyControl>().render.sortingOrder)
				{
					collider2D = collider2D2;
				}
			}
			weaponAK47.lsObjectOnDamageInSmallArea.Add(collider2D);
		}
	}

	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		Transform transform = weaponAK47.poolBullet.Spawn(weaponAK47.prefabProjectile);
		transform.position = weaponAK47.posSpawnBullet;
		direction.Normalize();
		transform.right = direction;
		transform.DOMove(posTarget, weaponAK47.hitTime).OnComplete(delegate
		{
			DetectEnemies(posTarget);
			foreach (Collider2D item in weaponAK47.lsObjectOnDamageInSmallArea)
			{
				item.GetComponent<EnemyOnDamage>().ApplyDamage(weaponAK47.currentDamage, true, DamageType.Normal);
			}
			SingletonMono<AchievementManager>.instance.AddProgressToAchievement("AK 47 Expert", SingletonMono<IngameUi>.instance.multiKill);
			SingletonMono<IngameUi>.instance.CheckMultiKill();
			Transform transform2 = weaponAK47.poolBullet.Spawn(weaponAK47.gunImpactPrefab);
			transform2.position = posTarget;
			weaponAK47.poolBullet.Despawn(transform2, 0.5f);
			weaponAK47.poolBullet.Despawn(transform);
		});
	}
}
