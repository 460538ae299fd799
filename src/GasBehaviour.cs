/*
 * Builds the gas weapon's pool, which holds both the projectile and the burn effect, and throws
 * from it. StartWeapon sets poolItem, which SpawnItem and the gas explode state then use.
 */
using UnityEngine;
using PathologicalGames;

public class GasBehaviour : ExplosiveBehaviour
{
    public Transform burnEffect;
    public override void StartWeapon()
    {
        if (!PoolManager.Pools["GasItem"].prefabPools.ContainsKey(prefabProjectile.name))
        {
            PrefabPool _prefabPools = new PrefabPool(prefabProjectile);
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            // With cullDespawned false, despawned instances stay in the pool for reuse rather than
            // being destroyed.
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["GasItem"].CreatePrefabPool(_prefabPools);
        }

        // A second prefab pool inside the same GasItem pool holds burn effects, so up to five can
        // be live before FIFO reuse starts taking the oldest.
        if (!PoolManager.Pools["GasItem"].prefabPools.ContainsKey(burnEffect.name))
        {
            PrefabPool _prefabPools = new PrefabPool(burnEffect);
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["GasItem"].CreatePrefabPool(_prefabPools);
        }

        poolItem = PoolManager.Pools["GasItem"];
        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform _gasItem = poolItem.Spawn(prefabProjectile);
        _gasItem.transform.position = transform.position;
        _gasItem.GetComponent<GasControl>().SetParent(this);
        _gasItem.GetComponent<GasControl>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
