/*
 * Explode phase of the dropped bomb: it shows the blast at a fixed point and damages every
 * collider in a fixed box on the masked layers with the weapon's current damage. After about one
 * second it hides the bomb and resets its visuals for the next spawn from the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

[System.Serializable]
public class ExplosionB5BombExplodeState : FSMState
{
    [System.NonSerialized]
    public B5BombController parent;

    LayerMask mask = 256;
    public override void OnEnter()
    {
        parent.render.sortingOrder = 20;
        parent.explodeTrans.SetActive(true);
        parent.explodeTrans.transform.position = new Vector2(0, 2.3f);
        parent.b5BombItem.explosionSFX.Play();
        float timer = 0;

        Explode();
		// The tween serves only as a 1.04 second timer, and turning fallTrans back on restores the
		// projectile sprite for reuse.
		DOTween.To(() => timer, x => timer = x, 1, 1.04f).
        OnComplete(() => {
            parent.gameObject.SetActive(false);
            parent.explodeTrans.SetActive(false);
            parent.fallTrans.SetActive(true);
        });
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    void Explode()
    {
        parent.b5BombItem.lsObjectOnDamageInBigArea.Clear();
        Collider2D[] hitCollider = Physics2D.OverlapBoxAll(new Vector2(2, 0), new Vector2(10, 8), 0, mask);
        parent.b5BombItem.lsObjectOnDamageInBigArea.AddRange(hitCollider);
        foreach (Collider2D coll in parent.b5BombItem.lsObjectOnDamageInBigArea)
        {
            coll.GetComponent<EnemyOnDamage>().ApplyDamage(parent.b5BombItem.currentDamage, false, DamageType.Normal);
        }
        SingletonMono<IngameUi>.instance.CheckMultiKill();
    }
}
