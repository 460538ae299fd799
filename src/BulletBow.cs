/*
 * Tweens a pooled arrow in a straight line to a point. On each tween update it casts a 0.3-unit
 * ray along its heading and damages each enemy the ray touches at most once per flight. When the
 * tween ends it adds achievement progress, checks multi-kills and returns the arrow to its pool.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BulletBow : MonoBehaviour {
	private WeaponBehaviourBow weaponBow;
	public float timeMakeDamage;
	private Transform trans;
	private LayerMask mask = 768;
	private List<EnemyOnDamage> listOnDamage = new List<EnemyOnDamage>();
	public Renderer render;
	public void Setup(WeaponBehaviourBow _weaponBow,Vector3 _target)
	{
		listOnDamage.Clear ();
		weaponBow = _weaponBow;
		trans = transform;
		// Flight time is distance over bulletSpeed, measured from the spawn point, where
		// IAlgorithmBow places the arrow just before this call.
		trans.DOMove (_target, Vector2.Distance(_target, weaponBow.posSpawnBullet)/weaponBow.bulletSpeed, false)
			.OnUpdate (delegate {
			var rayHIt = Physics2D.Raycast (trans.position, trans.right, 0.3f, mask);	
			if (rayHIt.collider != null)
					{
				var em = rayHIt.collider.GetComponent<EnemyOnDamage> ();
						if (!listOnDamage.Contains(em))
						{
							em.ApplyDamage(weaponBow.currentDamage, true, DamageType.Normal);
							listOnDamage.Add (em);
						}
					}
		}).OnComplete (delegate 
		{
			SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Classic Guy", SingletonMono<IngameUi>.instance.multiKill);
			SingletonMono<IngameUi>.instance.CheckMultiKill();
			weaponBow.poolBullet.Despawn (this.trans);
		});
	}
}
