/*
 * Weapon that throws a beehive from its own position toward a target point, and the hive later
 * releases a bee swarm spawned from the same pool. StartWeapon creates the pools for both the hive
 * and the bee effect once, sets poolItem, and then lets the base check the stock.
 */
using UnityEngine;
using PathologicalGames;

public class BeeHiveBehaviour : ExplosiveBehaviour
{
    public Transform  beeEffect;

    public override void StartWeapon()
    {
        if (!PoolManager.Pools["BeeHiveItem"].prefabPools.ContainsKey(prefabProjectile.name))
        { // If this pool doesn't already exist, create it
            // At most five hives exist at once; a sixth spawn recycles the oldest one through FIFO
            // limiting.
            PrefabPool prefabPool = new PrefabPool(prefabProjectile); prefabPool.preloadAmount = 5; prefabPool.limitAmount = 5; prefabPool.limitInstances = true; prefabPool.limitFIFO = true; prefabPool.cullDespawned = false;
            PoolManager.Pools["BeeHiveItem"].CreatePrefabPool(
                prefabPool
                );
        }
        // The bee swarm prefab shares this pool so ExplosionBeeExplodeState can spawn it through
        // poolItem.
        if (!PoolManager.Pools["BeeHiveItem"].prefabPools.ContainsKey(beeEffect.name))
        { // If this pool doesn't already exist, create it
			PrefabPool prefabPool = new PrefabPool(beeEffect); prefabPool.preloadAmount = 5; prefabPool.limitAmount = 5; prefabPool.limitInstances = true; prefabPool.limitFIFO = true; prefabPool.cullDespawned = false;
			PoolManager.Pools["BeeHiveItem"].CreatePrefabPool(
				prefabPool
			);
        }
        poolItem = PoolManager.Pools["BeeHiveItem"];
        base.StartWeapon();
    }
    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform newObject = poolItem.Spawn(prefabProjectile);
        newObject.transform.position = transform.position;
        newObject.GetComponent<BeeHiveController>().SetParent(this);
        newObject.GetComponent<BeeHiveController>().Setup(_posTarget);
    }
    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
