/*
 * Sets off a light-shock blast at a given point: it moves the controller there, plays the sound,
 * and keeps the controller alive for 0.8 s with a tween whose completion deactivates it. Damage
 * comes from OnUpdate rather than on entry. Once 0.1 s has passed, it gathers the layer-8
 * colliders inside radiusEffect into the behaviour's shared list and applies light damage lasting
 * timeEffect to each. isStart is raised on entry and cleared after a damage pass or on exit.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExplosionLightShockActionState : FSMState {
    [System.NonSerialized]
    public LightShockController parent;

    private Tweener lifeTween;
    private float timer;
    private Vector3 pos;
    /// <summary>
    /// Only colliders on physics layer 8 are gathered.
    /// </summary>
    private LayerMask mask = 1 << 8;

    public override void OnEnter(object userData) {
        pos = (Vector3)userData;
        timer = 0;

        parent.lightShockItem.explosionSFX.Play();

        Vector3 posExplosion = new Vector3(pos.x, pos.y, 0);
        parent.transform.position = posExplosion;

        float value = 0;

        parent.isStart = true;
        lifeTween = DOTween.To(() => value, x => value = x, 1, 0.8f).OnComplete(() => {
            parent.gameObject.SetActive(false);
        });

        base.OnEnter();
    }

    public override void OnUpdate() {
        timer += Time.deltaTime;

        if (timer >= 0.1f) {
            // Both lists are cleared first, so the big-area list holds only this query's
            // colliders.
            parent.lightShockItem.lsObjectOnDamageInBigArea.Clear();
            parent.lightShockItem.lsObjectOnDamageInSmallArea.Clear();

            Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(pos.x, pos.y), parent.lightShockItem.radiusEffect, mask);
            parent.lightShockItem.lsObjectOnDamageInBigArea.AddRange(colliders);

            foreach (Collider2D coll in parent.lightShockItem.lsObjectOnDamageInBigArea) {
                coll.GetComponent<EnemyOnDamage>().ApplyLightDamage(parent.lightShockItem.currentDamage, parent.lightShockItem.timeEffect);

            }

            SingletonMono<IngameUi>.instance.CheckMultiKill();

            parent.isStart = false;
        }

        base.OnUpdate();
    }

    /// <summary>
    /// Killing the life tween stops it without running its completion, so the completion does not
    /// deactivate the object after an early exit.
    /// </summary>
    public override void OnExit() {
        if (lifeTween != null) {
            lifeTween.Kill();
        }

        parent.isStart = false;

        base.OnExit();
    }
}
