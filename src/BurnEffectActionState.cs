/*
 * Keeps a burn effect on one enemy. On entry it binds to the enemy behind the given collider. Each
 * frame it counts down the controller's timeEffect, follows the enemy's fire point, and deals fire
 * damage every half second. The effect hides itself and clears the enemy's fire flag when time
 * runs out or when the enemy dies or hides.
 */
using UnityEngine;
using System;

[Serializable]
public class BurnEffectActionState : FSMState
{
    [NonSerialized]
    public BurnEffectController parent;
    Collider2D enemyColl;
    EnemyControl enemy;
    Transform trans;
    Transform transEnemy;

    /// <summary>
    /// Only bit 8 is set, so the overlap check finds colliders on layer 8 alone.
    /// </summary>
    LayerMask mask = 1 << 8;

    float timeHit;
    public override void OnEnter(object userData)
    {
        parent.isStart = true;
        UpdateEnemy((Collider2D)userData);
        trans = parent.transform;
        trans.position = transEnemy.position;
        trans.rotation = Quaternion.Euler(0, 0, -20);

        trans.GetComponent<Renderer>().sortingLayerName = "default";
        trans.GetComponent<Renderer>().sortingOrder = enemy.render.sortingOrder - 1;

        base.OnEnter(userData);
    }

    void UpdateEnemy(Collider2D coll2DEnemy)
    {
        enemyColl = coll2DEnemy;
        // The enemy component sits on the collider's parent, not on the collider itself.
        enemy = enemyColl.transform.parent.GetComponent<EnemyControl>();
        enemy.isOnFire = true;
        ParticleSystem.MainModule main = parent.particle.main;
        main.startSize = enemy.config.size;
        transEnemy = enemy.firePosition;
    }

    public override void OnUpdate()
    {
        parent.timeEffect -= Time.deltaTime;

        if (enemyColl == null)
        {
            Collider2D coll2d = Physics2D.OverlapCircle(new Vector2(trans.position.x - 0.5f, trans.position.y - 1f), 0.1f,mask);
            if (coll2d != null)
            {
                UpdateEnemy(coll2d);
            }
        }

        if (parent.timeEffect <= 0 || enemy.isDie || enemy.isHiding)
        {
            parent.gameObject.SetActive(false);
            enemy.isOnFire = false;
            parent.burnSfx.Stop();
        }

        timeHit += Time.deltaTime;
        Vector3 currentPos = trans.position;

        if (transEnemy != null)
        {
            // Each frame the flame covers a fraction (deltaTime times 3) of the gap, so it eases
            // toward the fire point rather than snapping to it.
            trans.position = Vector3.Lerp(currentPos, new Vector2(transEnemy.position.x, transEnemy.position.y), Time.deltaTime * 3);
        }

        // Because timeHit is reset to 0 here, damage lands about twice a second, so a timeEffect
        // of 3 gives about six hits.
        if (timeHit >= 0.5f)
        {
            timeHit = 0;
            if(enemyColl != null)
            {
                enemyColl.GetComponent<EnemyOnDamage>().ApplyDamage(parent.damage, false, DamageType.FireDamage);
            }
            SingletonMono<IngameUi>.instance.CheckMultiKill();
        }
        base.OnUpdate();
    }

    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }
}
