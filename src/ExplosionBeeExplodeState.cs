/*
 * Hive burst: shows the impact, plays the sound, spawns a bee swarm at the hive and gives it the
 * enemies collected at throw time along with the weapon's timeEffect and currentDamage. After half
 * a second it hides the hive and restores its throw sprite for reuse.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
[System.Serializable]
public class ExplosionBeeExplodeState : FSMState
{

    [System.NonSerialized]
    public BeeHiveController parent;

    public override void OnEnter()
    {
        parent.explosiveImpact.gameObject.SetActive(true);
        parent.beeHiveItem.explosionSFX.Play();
        float value = 0;
        DOTween.To(() => value, x => value = x, 1, 0.5f).OnComplete(() => {
            parent.gameObject.SetActive(false);
            parent.explosiveImpact.gameObject.SetActive(false);
            parent.throwObject.gameObject.SetActive(true);
        });


		Transform beeParent = parent.beeHiveItem.poolItem.Spawn(parent.beeHiveItem.beeEffect);

        beeParent.position = parent.transform.position;
        beeParent.GetComponent<BeeController>().Setup( parent.beeHiveItem.lsObjectOnDamageInBigArea, parent.beeHiveItem.timeEffect, parent.beeHiveItem.currentDamage);

        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
