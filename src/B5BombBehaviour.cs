/*
 * Sets up a pooled bomb prefab for this explosive and, when used, spawns one above the scene and
 * hands it to its B5BombController, which drives the fall and explosion. StartWeapon has to run
 * before SpawnItem because it is what fills poolItem.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class B5BombBehaviour : ExplosiveBehaviour
{
    public override void StartWeapon()
    {
        if (!PoolManager.Pools["B5BombItem"].prefabPools.ContainsKey(prefabProjectile.name))
        { // If this pool doesn't already exist, create it
            // Capacity equals maxAmount, and with FIFO limiting a spawn past that limit recycles
            // the oldest live bomb instead of creating another.
            PrefabPool prefabPool = new PrefabPool(prefabProjectile); prefabPool.preloadAmount = maxAmount; prefabPool.limitAmount = maxAmount; prefabPool.limitInstances = true; prefabPool.limitFIFO = true; prefabPool.cullDespawned = false;
            PoolManager.Pools["B5BombItem"].CreatePrefabPool(
                   prefabPool
                );
        }
        poolItem = PoolManager.Pools["B5BombItem"];
        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform newObject = poolItem.Spawn(prefabProjectile);
        newObject.transform.position = new Vector3(0, 8f);
        newObject.GetComponent<B5BombController>().SetParent(this);
        newObject.GetComponent<B5BombController>().Setup();
    }
}
