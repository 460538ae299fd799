/*
 * Sets off a toxic projectile where it landed. It shows the impact, plays the sound, damages every
 * layer-8 collider within radiusEffect and attaches a pooled poison effect to each one. All of
 * this happens on entry. A 0.5 s tween then hides the projectile and the impact and re-enables the
 * throw visual that the throw state hid, so the pooled object can be reused.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class ExplosionToxicExplodeState : FSMState {
    [System.NonSerialized]
    public ToxicControl parent;

    private Vector3 _posTarget;
    private LayerMask mask = 1 << 8;

    public override void OnEnter() {
        _posTarget = parent.transform.position;

        parent.eplosiveImpact.gameObject.SetActive(true);

        parent.toxicItem.explosionSFX.Play();

        float value = 0;

        // The tween starts before the damage pass but only times the cleanup.
        DOTween.To(() => value, x => value = x, 1, 0.5f).OnComplete(() => {
            parent.gameObject.SetActive(false);
            parent.eplosiveImpact.gameObject.SetActive(false);
            parent.throwObject.gameObject.SetActive(true);
        });

        // Both shared lists are cleared, so the big-area list holds only this blast's hits.
        parent.toxicItem.lsObjectOnDamageInBigArea.Clear();
        parent.toxicItem.lsObjectOnDamageInSmallArea.Clear();

        Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(_posTarget.x, _posTarget.y), parent.toxicItem.radiusEffect, mask);
        parent.toxicItem.lsObjectOnDamageInBigArea.AddRange(colliders);

        foreach (Collider2D coll in parent.toxicItem.lsObjectOnDamageInBigArea) {
            coll.GetComponent<EnemyOnDamage>().ApplyDamage(parent.toxicItem.currentDamage);

            // Each hit gets its own effect from the same pool, set up with that collider, the
            // per-tick damage and the duration.
            Transform toxicFx = parent.toxicItem.poolItem.Spawn(parent.toxicItem.toxicEffect);
            (toxicFx.GetComponent<ToxicEffectControl>()).Setup(coll, parent.toxicItem.damageEffect, parent.toxicItem.timeEffect);
        }

        // Progress is added using the multi-kill count as it stands before CheckMultiKill runs.
        SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Sexy Man", SingletonMono<IngameUi>.instance.multiKill);
        SingletonMono<IngameUi>.instance.CheckMultiKill();

        base.OnEnter();
    }

    public override void OnExit() {
        base.OnExit();
    }
}
