/*
 * Rolls the tire from where it landed straight to x = 9 at the same height. It damages each enemy
 * it touches once, then despawns the tire to the weapon's pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionBigTireRollState : FSMState
{
    [NonSerialized]
    public BigTireController parent;
    Vector3 fallTarget;
    Transform trans;
    LayerMask mask = 1 << 8;

    List<EnemyOnDamage> listOnDamage = new List<EnemyOnDamage>();
    public override void OnEnter(object userData)
    {
        parent.bigTireItem.explosionSFX.Play();
        listOnDamage.Clear();
        fallTarget = (Vector3)userData;
        trans = parent.transform;

        // The roll's duration is distance divided by speed, so from x = 1 at speed 4 the roll
        // takes 2 seconds.
        Vector3 target = new Vector3(9,fallTarget.y);
        float dis = Vector2.Distance(fallTarget, target);
        trans.DOMove(target, dis / parent.speed, false).OnUpdate(() =>
        {

            RaycastHit2D hit = Physics2D.Raycast(trans.position, trans.right, 0.3f, mask);
            if(hit.collider != null)
            {
                EnemyOnDamage coll2dEnemy = hit.collider.GetComponent<EnemyOnDamage>();
                // listOnDamage is cleared on entry and stops an enemy that stays in front of the
                // ray from being hit on every frame.
                if ((!listOnDamage.Contains(coll2dEnemy)))
                {
                    coll2dEnemy.ApplyDamage(parent.bigTireItem.currentDamage, true, DamageType.Normal);
                    listOnDamage.Add(coll2dEnemy);
                }
            }
        }).OnComplete(() =>
        {
            SingletonMono<IngameUi>.instance.CheckMultiKill();
            parent.bigTireItem.poolItem.Despawn(parent.transform);
        });
        base.OnEnter(userData);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
