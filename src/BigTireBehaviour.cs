/*
 * Weapon that drops a pooled big tire from a fixed point above the left of the scene, then passes
 * the target point to BigTireController, which snaps it to a lane and runs the fall and roll
 * states.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
public class BigTireBehaviour : ExplosiveBehaviour
{
    public override void StartWeapon()
    {
        if (!PoolManager.Pools["BigTireItem"].prefabPools.ContainsKey(prefabProjectile.name))
        { // If this pool doesn't already exist, create it
            PrefabPool prefabPool = new PrefabPool(prefabProjectile); prefabPool.preloadAmount = 5; prefabPool.limitAmount = 5; prefabPool.limitInstances = true; prefabPool.limitFIFO = true; prefabPool.cullDespawned = false;
            PoolManager.Pools["BigTireItem"].CreatePrefabPool(
                prefabPool
                );
        }
        poolItem = PoolManager.Pools["BigTireItem"];
        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform newObject = poolItem.Spawn(prefabProjectile);
        // This x matches the x that BigTireController gives the landing point, so the fall goes
        // straight down.
        newObject.transform.position = new Vector3(-2.2f, 8f);
        newObject.GetComponent<BigTireController>().SetParent(this);
        newObject.GetComponent<BigTireController>().Setup(_posTarget);
    }
    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
