/*
 * Pairs an iron-strike controller with its single action state. The behaviour calls SetParent,
 * then Setup, which clamps the target height and enters the state. The state moves the controller
 * to the point and keeps it alive for 1.2 s with a tween whose completion deactivates it. In
 * OnUpdate, once 0.1 s has passed, it plays the explosion sound and damages each layer-8 collider
 * within radiusEffect through the behaviour's shared lists.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class IronController : FSMSystem {
    [System.NonSerialized]
    public IronBehaviour ironItem;

    public ExplosionIronActionState actionState;

    private void Awake() {
        AddState(actionState);
        actionState.parent = this;
    }

    public void SetParent(IronBehaviour _ironItem) {
        ironItem = _ironItem;
    }

    public void Setup(Vector3 _posTarget) {
        Vector3 posTarget;

        // Targets at or above -1.85 are pulled down to -2.55, and lower ones are kept: y 0 becomes
        // -2.55, while y -3 stays -3. The state rebuilds the point with z set to 0 in either case.
        if (_posTarget.y >= -1.85f) {
            posTarget = new Vector2(_posTarget.x, -2.55f);
        } else {
            posTarget = _posTarget;
        }

        GoToState(actionState, posTarget);
    }
}

[System.Serializable]
public class ExplosionIronActionState : FSMState {
    [System.NonSerialized]
    public IronController parent;

    private float timer;
    private Tweener lifeTween;

    private Vector3 pos;
    private LayerMask mask = 1 << 8;

    public override void OnEnter(object userData) {
        pos = (Vector3)userData;
        timer = 0;
        Vector3 posExplosion = new Vector3(pos.x, pos.y, 0);
        parent.transform.position = posExplosion;

        float value = 0;

        parent.isStart = true;
        // The tween value is unused; after 1.2 s the completion deactivates the controller.
        lifeTween = DOTween.To(() => value, x => value = x, 1, 1.2f).OnComplete(() => {
            parent.gameObject.SetActive(false);
        });

        base.OnEnter();
    }

    public override void OnUpdate() {
        timer += Time.deltaTime;

        if (timer >= 0.1f) {
            // The lists are cleared before refilling, so they hold only this query's colliders.
            parent.ironItem.lsObjectOnDamageInBigArea.Clear();
            parent.ironItem.lsObjectOnDamageInSmallArea.Clear();

            parent.ironItem.explosionSFX.Play();

            Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(pos.x, pos.y), parent.ironItem.radiusEffect, mask);
            parent.ironItem.lsObjectOnDamageInBigArea.AddRange(colliders);

            foreach (Collider2D coll in parent.ironItem.lsObjectOnDamageInBigArea) {
                coll.GetComponent<EnemyOnDamage>().ApplyDamage(parent.ironItem.currentDamage);
            }

            SingletonMono<IngameUi>.instance.CheckMultiKill();

            parent.isStart = false;
        }

        base.OnUpdate();
    }

    public override void OnExit() {
        // Killing the life tween skips its completion.
        if (lifeTween != null) {
            lifeTween.Kill();
        }

        parent.isStart = false;

        base.OnExit();
    }
}
