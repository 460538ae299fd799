/*
 * Drops a big tire onto a target and bounces it twice before it rolls. A half-second fall ends in
 * full damage around a point just above the target. A jump 0.75 to the right then deals half
 * damage, and a smaller jump 0.25 further on follows. After that the controller switches to its
 * roll state at the final spot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class ExplosionBigTireFallState : FSMState
{
    [NonSerialized]
    public BigTireController parent;
    Vector3 fallTarget;
    Transform thisTrans;
    LayerMask mask = 1 << 8;
    public override void OnEnter(object userData)
    {
        fallTarget = (Vector3)userData;
        thisTrans = parent.transform;
        thisTrans.DOMove(fallTarget, 0.5f).SetEase(Ease.InQuart).OnComplete(() => 
        {
            parent.bigTireItem.throwSFX.Play();
            //Sound_Ingame
            DetectEnemiesCircle(1, new Vector2(fallTarget.x, fallTarget.y + 0.5f));

            Vector3 newTarget = new Vector3(fallTarget.x + 0.75f, fallTarget.y);
            thisTrans.DOJump(newTarget, 1, 1, 0.75f, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                DetectEnemiesCircle(0.5f, new Vector2(newTarget.x, newTarget.y + 0.5f));

                Vector3 newTarger_1 = new Vector3(newTarget.x + 0.25f, newTarget.y);
                thisTrans.DOJump(newTarger_1, 0.75f, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(() => 
                {
                    parent.GoToState(parent.rollState, newTarger_1);
                });
            });
        });
       
        base.OnEnter(userData);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    void DetectEnemiesCircle(float rateDamage, Vector2 target)
    {
        // The shared list is cleared first, so each hit damages only what this overlap finds.
        parent.bigTireItem.lsObjectOnDamageInBigArea.Clear();
        // The circle radius is fixed at 1, and rateDamage only scales the damage: with
        // currentDamage 10, the second bounce deals 5.
        Collider2D[] lsObjectOnDamage = Physics2D.OverlapCircleAll(target, 1f, mask);
        parent.bigTireItem.lsObjectOnDamageInBigArea.AddRange(lsObjectOnDamage);

        foreach (Collider2D objColl in parent.bigTireItem.lsObjectOnDamageInBigArea)
        {
            // An enemy is hit only if its sorting order is within 1 of the tire's layerOrder; for
            // example, layerOrder 5 hits orders 4 to 6.
            if (Mathf.Abs(objColl.transform.parent.GetComponent<EnemyControl>().render.sortingOrder - parent.layerOrder) <= 1)
            {
                objColl.GetComponent<EnemyOnDamage>().ApplyDamage(rateDamage * parent.bigTireItem.currentDamage, false, DamageType.Normal);
            }
            SingletonMono<IngameUi>.instance.CheckMultiKill();
        }
    }
}
