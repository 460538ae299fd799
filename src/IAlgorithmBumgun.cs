/*
 * Bumgun firing logic. A pooled shell tweens to the target over the weapon's hitTime. On arrival,
 * every enemy in the blast circle takes half damage and is knocked back, then an impact effect
 * plays and the shell returns to the pool.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class IAlgorithmBumgun : IAlgorithmWeapon {

	private WeaponBehaviourBumgun weaponBumgun;
	private LayerMask mask = 768;
	public IAlgorithmBumgun (WeaponBehaviourBumgun weapon_)
	{
		this.weaponBumgun = weapon_;
	}
	public void DetectEnemies(Vector3 posTarget)
	{
		weaponBumgun.lsObjectOnDamageInBigArea.Clear ();
		weaponBumgun.lsObjectOnDamageInSmallArea.Clear ();
		var arrCol = Physics2D.OverlapCircleAll (new Vector2 (posTarget.x, posTarget.y), weaponBumgun.radiusEffect, mask);
		weaponBumgun.lsObjectOnDamageInBigArea.AddRange (arrCol);
	}
	public void FireBullet(Vector3 direction, Vector3 posTarget)
	{
		var tr = weaponBumgun.poolBullet.Spawn (weaponBumgun.prefabProjectile);
		tr.position = weaponBumgun.posSpawnBullet;
		direction.Normalize();
		tr.right = direction;
		// The duration comes from hitTime, which WeaponBehaviourBumgun sets just before calling
		// FireBullet; otherwise the previous shot's value would be used.
		tr.DOMove (posTarget, weaponBumgun.hitTime, false)
			.OnComplete (delegate {
				DetectEnemies(posTarget);
				foreach (Collider2D col in weaponBumgun.lsObjectOnDamageInBigArea)
				{
					// With currentDamage 40, each enemy takes 20 damage but is knocked back with
					// the full 40. The knockback needs EnemyControl on the collider's parent.
					col.GetComponent<EnemyOnDamage>().ApplyDamage(0.5f * weaponBumgun.currentDamage, false, DamageType.Normal);
					col.transform.parent.GetComponent<EnemyControl>().JumpBack(weaponBumgun.currentDamage);
                    }
					     // update kill count 
					SingletonMono<IngameUi>.instance.CheckMultiKill();
                        // add effect when bullet hits enemy
                        var fx = weaponBumgun.poolBullet.Spawn (weaponBumgun.gunImpactPrefab);
				fx.position = posTarget;
				weaponBumgun.poolBullet.Despawn (fx, 1f);
				weaponBumgun.poolBullet.Despawn (tr);	// remove current bullet to bullet pool
			});
	}
}
