/*
 * Draws a laser that grows from a fixed origin to the target over 0.2 s, damages what lies along
 * it, and then hands control to the action state. This state sets the start point of the
 * controller's line renderer once, and the action state moves only its end point.
 */
using DG.Tweening;
using UnityEngine;


[System.Serializable]
public class ExplosionLazerInitState : FSMState {
    [System.NonSerialized]
    public LazerController parent;

    private Vector3 posTarget;
    private float distance;
    private float counter;
    private Vector2 originPoint;
    private LineRenderer lineRender;

    public override void OnEnter(object userData) {
        lineRender = parent.lineRender;
        originPoint = new Vector3(1f, 5.5f);
        posTarget = (Vector3)userData;

        lineRender.SetPosition(0, originPoint);

        distance = Vector3.Distance(originPoint, posTarget);
        counter = 0;

        parent.lazerItem.throwSFX.Play();

        // counter tweens from 0 to the full distance, and each update puts the end point that far
        // along the unit direction. With a distance of 4, the end moves from the origin to 4 units
        // out.
        DOTween.To(() => counter, x => counter = x, distance, 0.2f).OnUpdate(() => {
            Vector3 p1 = originPoint;
            Vector3 p2 = posTarget;
            Vector3 laserPos = (counter * Vector3.Normalize(p2 - p1)) + p1;

            lineRender.SetPosition(1, laserPos);

        }).OnComplete(() => {

            // Every collider on layer 8 along the whole beam is hit, and each one must carry
            // EnemyOnDamage because the component is used unchecked.
            var raycastHit2Ds = Physics2D.LinecastAll(originPoint, posTarget, 1 << 8);
            foreach (var result in raycastHit2Ds) {
                var damageable = result.collider.GetComponent<EnemyOnDamage>();
                damageable.ApplyDamage(parent.lazerItem.currentDamage);
            }

            SingletonMono<IngameUi>.instance.CheckMultiKill();
            parent.impact.gameObject.SetActive(true);
            parent.impact.transform.position = posTarget;
            parent.GoToState(parent.actionState);
        });

        base.OnEnter(userData);
    }

    public override void OnExit() {
        base.OnExit();
    }
}
