/*
 * Bursts a fire bottle where it landed. It shows the impact, damages every enemy collider within
 * radiusEffect and puts a pooled burn effect on each one. After half a second it hides the bottle
 * and restores its thrown sprite for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionFireBottleExplodeState : FSMState
{
    [NonSerialized]
    public FireBottleControl parent;

    Vector3 _posTarget;
    LayerMask mask = 1 << 8;

    public override void OnEnter()
    {
        _posTarget = parent.transform.position;
        parent.eplosiveImpact.gameObject.SetActive(true);
        parent.fireBottleItem.explosionSFX.Play();
        //Sound_Ingame

        float t = 0;
        // This cleanup is deferred, unlike the hits below: the tween fires 0.5 seconds later,
        // after all damage and burn setup in this call have finished.
        DOTween.To(() => t, x => t = x, 1, 0.5f).OnComplete(()=> 
        {
            parent.gameObject.SetActive(false);
            parent.eplosiveImpact.gameObject.SetActive(false);
            parent.throwObject.gameObject.SetActive(true);
        });

        parent.fireBottleItem.lsObjectOnDamageInBigArea.Clear();
        parent.fireBottleItem.lsObjectOnDamageInSmallArea.Clear();

        Collider2D[] lsObjectOnDamage = Physics2D.OverlapCircleAll(new Vector2(_posTarget.x, _posTarget.y), parent.fireBottleItem.radiusEffect, mask);
        parent.fireBottleItem.lsObjectOnDamageInBigArea.AddRange(lsObjectOnDamage);

        foreach (Collider2D objColl in parent.fireBottleItem.lsObjectOnDamageInBigArea)
        {
            objColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.fireBottleItem.currentDamage, false, DamageType.Normal);
            Transform burnEffect = parent.fireBottleItem.poolItem.Spawn(parent.fireBottleItem.burnEffect);
            // Each enemy that is hit gets its own burn, using damageEffect per tick and timeEffect
            // as its duration; both are separate from the blast's currentDamage.
            burnEffect.GetComponent<BurnEffectController>().Setup(objColl, parent.fireBottleItem.damageEffect, parent.fireBottleItem.timeEffect);
        }

        SingletonMono<IngameUi>.instance.CheckMultiKill();

        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
