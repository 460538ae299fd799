/*
 * Keeps a poison effect on one enemy. On entry it marks the enemy as burning, sizes and layers the
 * particles, and snaps to the enemy's head. Each update counts down the remaining time, follows
 * the head and deals damage every 0.5 s. The effect ends when time runs out or the enemy dies or
 * hides.
 */
using UnityEngine;

[System.Serializable]
public class ToxicEffectActionState : FSMState {
    [System.NonSerialized]
    public ToxicEffectControl parent;

    private Collider2D enemyColl;
    private EnemyControl enemy;
    private Transform followThis;
    private float timeHit;

    private Transform thisTrans;

    public override void OnEnter(object userData) {
        enemyColl = (Collider2D)userData;
        // The collider sits on a child object, so the enemy controller is read from its parent.
        enemy = enemyColl.transform.parent.GetComponent<EnemyControl>();
        enemy.isOnFire = true;

        var main = parent.particle.main;
        main.startSize = enemy.config.size;

        thisTrans = parent.transform;
        followThis = enemy.headTrans;

        parent.isStart = true;
        thisTrans.position = followThis.position;
        parent.particle.GetComponent<Renderer>().sortingLayerName = "default";
        // The particles sort one below the enemy's order, so they draw behind it.
        parent.particle.GetComponent<Renderer>().sortingOrder = enemy.GetComponent<Renderer>().sortingOrder - 1;

        base.OnEnter(userData);
    }

    public override void OnUpdate() {

        // timeEffect on the controller holds the remaining duration and is used up here.
        parent.timeEffect -= Time.deltaTime;

        // When the effect ends, the object deactivates and returns early, so that frame's damage
        // tick is skipped.
        if (parent.timeEffect <= 0 || enemy.isDie || enemy.isHiding) {
            parent.gameObject.SetActive(false);
            enemy.isOnFire = false;
            parent.toxicSfx.Stop();
            return;
        }

        timeHit += Time.deltaTime;

        Vector3 currentPos = thisTrans.position;

        // The effect follows a point 0.5 above the head at 5 units per second, so it trails behind
        // fast moves.
        thisTrans.position = Vector3.MoveTowards(currentPos, new Vector2(followThis.position.x, followThis.position.y + 0.5f), Time.deltaTime * 5);

        if (timeHit >= 0.5f) {
            timeHit = 0;
            enemyColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.damage);
            SingletonMono<IngameUi>.instance.CheckMultiKill();
        }

        base.OnUpdate();
    }

    public override void OnExit() {
        parent.isStart = false;

        base.OnExit();
    }
}
