/*
 * Throws the toxic projectile in one arc to the target using DOTween's jump, then switches to the
 * explode state when the arc ends.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class ExplosionToxicThrowState : FSMState {
    [System.NonSerialized]
    public ToxicControl parent;

    private Transform itemTrans;

    
    public override void OnEnter(object userData) {
        parent.toxicItem.throwSFX.Play();

        Vector3 toTarget = (Vector3)userData;
        itemTrans = parent.transform;
        Vector3 target = new Vector3(toTarget.x, toTarget.y, 0);
        float distance = Vector3.Distance(itemTrans.position, target);
        // The throw travels at 15 units per second and arcs a third of the distance high, so a
        // 6-unit throw takes 0.4 s and peaks 2 units up.
        float duration = distance / 15;

        itemTrans.DOJump(target, distance / 3, 1, duration).OnUpdate(() => {
            // The throw visual is hidden once it is within 0.5 units of the target, just before
            // landing.
            if (Vector3.Distance(itemTrans.position, target) <= 0.5f) {
                parent.throwObject.gameObject.SetActive(false);
            }
        }).OnComplete(() => {
            parent.GoToState(parent.explodeState);
        });

        base.OnEnter(userData);
    }

    public override void OnExit() {
        base.OnExit();
    }
}
