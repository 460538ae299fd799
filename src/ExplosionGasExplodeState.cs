/*
 * Bursts a gas item where it landed. It shows the impact, schedules its own hiding for half a
 * second later, damages every enemy collider within the weapon's radiusEffect, and puts a pooled
 * burn effect on each one.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionGasExplodeState : FSMState
{
    [NonSerialized]
    public GasControl parent;

    Vector3 _posTarget;
    LayerMask mask = 1 << 8;

    public override void OnEnter()
    {
        _posTarget = parent.transform.position;
        parent.eplosiveImpact.gameObject.SetActive(true);
        parent.gasItem.explosionSFX.Play();
        //Sound_Ingame

        float t = 0;
        DOTween.To(() => t, x => t = x, 1, 0.5f).OnComplete(()=> 
        {
            parent.gameObject.SetActive(false);
            parent.eplosiveImpact.gameObject.SetActive(false);
            parent.throwObject.gameObject.SetActive(true);
        });

        parent.gasItem.lsObjectOnDamageInBigArea.Clear();
        parent.gasItem.lsObjectOnDamageInSmallArea.Clear();

        Collider2D[] lsObjectOnDamage = Physics2D.OverlapCircleAll(new Vector2(_posTarget.x, _posTarget.y), parent.gasItem.radiusEffect, mask);
        parent.gasItem.lsObjectOnDamageInBigArea.AddRange(lsObjectOnDamage);

        foreach (Collider2D objColl in parent.gasItem.lsObjectOnDamageInBigArea)
        {
            objColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.gasItem.currentDamage, false, DamageType.Normal);
            // The burn effect comes from the gas weapon's own pool, which GasBehaviour fills
            // alongside the projectile.
            Transform burnEffect = parent.gasItem.poolItem.Spawn(parent.gasItem.burnEffect);
            burnEffect.GetComponent<BurnEffectController>().Setup(objColl, parent.gasItem.damageEffect, parent.gasItem.timeEffect);
        }
        // This is called once after the whole loop rather than once per enemy.
        SingletonMono<IngameUi>.instance.CheckMultiKill();

        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
