/*
 * Detonates a bomb where it landed. It shows the impact, damages every enemy collider within the
 * weapon's radiusEffect, and reports to achievement and multi-kill tracking. After half a second
 * it hides the bomb and restores its thrown sprite so the pooled bomb can be reused.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionBombExplodeState : FSMState
{
    [SerializeField]
    public BombController parent;

    Vector3 pos;
    LayerMask mask = 1 << 8;
    public override void OnEnter()
    {
        pos = parent.transform.position;
        parent.eplosiveImpact.gameObject.SetActive(true);
        parent.bombItem.explosionSFX.Play();
        //Sound_Ingame

        parent.bombItem.lsObjectOnDamageInBigArea.Clear();
        parent.bombItem.lsObjectOnDamageInSmallArea.Clear();

        Collider2D[] lsObjectOnDamage = Physics2D.OverlapCircleAll(new Vector2(pos.x,pos.y), parent.bombItem.radiusEffect,mask);
        parent.bombItem.lsObjectOnDamageInBigArea.AddRange(lsObjectOnDamage);

        foreach (Collider2D objColl  in parent.bombItem.lsObjectOnDamageInBigArea)
        {
            objColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.bombItem.currentDamage, false, DamageType.Normal);
        }

        // The progress added is the multiKill value read before CheckMultiKill runs on the next
        // line.
        SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Bomber", SingletonMono<IngameUi>.instance.multiKill);
        SingletonMono<IngameUi>.instance.CheckMultiKill();

        float t = 0;
        // A dummy tween from 0 to 1 over 0.5 seconds serves as a timer; throwObject is re-enabled
        // so a reused bomb is visible again.
        DOTween.To(() => t, x => t = x, 1, 0.5f).OnComplete(()=> 
        {
            parent.gameObject.SetActive(false);
            parent.eplosiveImpact.gameObject.SetActive(false);
            parent.throwObject.gameObject.SetActive(true);

        });

        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
