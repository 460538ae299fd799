/*
 * EQ gun firing logic. A pooled shell tweens to the target over hitTime, then the blast is split
 * into an inner circle and an outer ring. Inner enemies take full damage and ring enemies half,
 * after which the kill count is checked, an impact effect plays for 0.5 s and the shell returns to
 * the pool.
 */
using PathologicalGames;
using UnityEngine;
using System;
using System.Linq;
using DG.Tweening;

public class IAlgorithmEQGun : IAlgorithmWeapon {

	private WeaponBehaviourEQGun weaponEQGun;
	private LayerMask mask = 768;
	public IAlgorithmEQGun (WeaponBehaviourEQGun weapon_)
	{
		this.weaponEQGun = weapon_;
	}
	public void DetectEnemies(Vector3 posTarget)
	{
		weaponEQGun.lsObjectOnDamageInBigArea.Clear ();
		weaponEQGun.lsObjectOnDamageInSmallArea.Clear ();
		var arrCol = Physics2D.OverlapCircleAll (new Vector2 (posTarget.x, posTarget.y), weaponEQGun.radiusEffect, mask);
		// The inner circle has a third of the radius. The ring is the outer set minus the inner
		// set, so no collider appears in both lists. With radiusEffect 3, a collider overlapping
		// within 1 unit lands in the small list, and one reaching only 2 units lands in the ring.
		var arrColInner = Physics2D.OverlapCircleAll (new Vector2 (posTarget.x, posTarget.y), weaponEQGun.radiusEffect / 3, mask);
		var arrColRing = Enumerable.Except (arrCol, arrColInner).ToArray ();
		weaponEQGun.lsObjectOnDamageInBigArea.AddRange (arrColRing);
		weaponEQGun.lsObjectOnDamageInSmallArea.AddRange (arrColInner);
	}
	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		var tr = weaponEQGun.poolBullet.Spawn (weaponEQGun.prefabProjectile);
		tr.position = weaponEQGun.posSpawnBullet;
		direction.Normalize();
		tr.right = direction;
		tr.DOMove (posTarget, weaponEQGun.hitTime, false)
			.OnComplete (delegate {
				DetectEnemies(posTarget);
				foreach (Collider2D col in weaponEQGun.lsObjectOnDamageInSmallArea)
				{
					// Inner enemies take full damage and pass true as the second argument. Ring
					// enemies below take half and pass false.
					col.GetComponent<EnemyOnDamage>().ApplyDamage(weaponEQGun.currentDamage, true, DamageType.Normal);
				}
				foreach (Collider2D col in weaponEQGun.lsObjectOnDamageInBigArea)
				{
					col.GetComponent<EnemyOnDamage>().ApplyDamage(0.5f * weaponEQGun.currentDamage, false, DamageType.Normal);
				}
					     // update kill count 
					SingletonMono<IngameUi>.instance.CheckMultiKill();
				
					var fx = weaponEQGun.poolBullet.Spawn (weaponEQGun.gunImpactPrefab);
				fx.position = posTarget;
				weaponEQGun.poolBullet.Despawn (fx, 0.5f);
				weaponEQGun.poolBullet.Despawn (tr);	// remove current bullet to bullet pool
			});
	}
}
