/*
 * Attack phase of a bee swarm: it trails the chosen enemy's head and damages that enemy every half
 * second. It goes to leave once the shared lifetime runs out, or back to idle when the enemy dies
 * or hides.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class ExplosionBeeActionState : FSMState
{
    [System.NonSerialized]
    public BeeController parent;
    Collider2D enemyColl;
    EnemyControl enemy;
    Transform followThis;
    float timeHit;
    Transform thisTrans;
    public override void OnEnter(object userData)
    {
        enemyColl = (Collider2D)userData;
        // The collider is expected on a child of the enemy, so EnemyControl is read from its
        // parent.
        enemy = enemyColl.transform.parent.GetComponent<EnemyControl>();
        thisTrans = parent.transform;
        followThis = enemy.headTrans;
        parent.isStart = true;
        base.OnEnter(userData);
    }
    public override void OnUpdate()
    {
        parent.timeLeft -= Time.deltaTime;
        if (parent.timeLeft <= 0)
        {
            parent.GoToState(parent.leaveState);
            return;
        }
        timeHit += Time.deltaTime;
        Vector3 pos = thisTrans.position;
        // A Lerp with factor deltaTime*2 closes a fraction of the gap each frame, keeping the
        // swarm 0.5 above the head.
        thisTrans.position = Vector3.Lerp(pos,new Vector2(followThis.position.x, followThis.position.y + 0.5f),Time.deltaTime*2);
        if (timeHit >= 0.5f)
        {

            timeHit = 0;

            enemyColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.damage, false, DamageType.Normal);
            SingletonMono<IngameUi>.instance.CheckMultiKill();

        }
        if (enemy.isDie || enemy.isHiding)
        {
            parent.GoToState(parent.idleState);
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
