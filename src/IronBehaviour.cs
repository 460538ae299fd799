/*
 * Sets up the iron weapon's pool and spawns projectiles from it, passing this weapon and the
 * target to each spawned item's IronController. StartWeapon must run first, because it assigns
 * poolItem.
 */
using UnityEngine;
using PathologicalGames;

public class IronBehaviour : ExplosiveBehaviour
{
    public override void StartWeapon()
    {
        // Checking by prefab name keeps repeated StartWeapon calls from adding a second pool for
        // the same prefab.
        if (!PoolManager.Pools["IronItem"].prefabPools.ContainsKey(prefabProjectile.name))
        {
            PrefabPool _prefabPools = new PrefabPool(prefabProjectile);
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["IronItem"].CreatePrefabPool(_prefabPools);
        }
        poolItem = PoolManager.Pools["IronItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform _bomItem = poolItem.Spawn(prefabProjectile);
        _bomItem.GetComponent<IronController>().SetParent(this);
        _bomItem.GetComponent<IronController>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
