/*
 * Prepares the fire bottle weapon's pool with both the bottle and its burn effect, then throws
 * bottles from it. StartWeapon must run first because it sets poolItem. SpawnItem puts a pooled
 * bottle at the thrower and gives it this weapon and the target through FireBottleControl.
 */
using UnityEngine;
using PathologicalGames;

public class FireBottleBehaviour : ExplosiveBehaviour
{
    public Transform burnEffect;
    public override void StartWeapon()
    {
        if (!PoolManager.Pools["FireBottleItem"].prefabPools.ContainsKey(prefabProjectile.name))
        {
            PrefabPool _prefabPools = new PrefabPool(prefabProjectile);
            // Five are made up front and at most five are live at once; with limitFIFO set, a
            // sixth spawn reuses the oldest live one instead of failing.
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["FireBottleItem"].CreatePrefabPool(_prefabPools);
        }

        // Burn effects share the FireBottleItem pool, so the explode state can spawn them through
        // poolItem.
        if (!PoolManager.Pools["FireBottleItem"].prefabPools.ContainsKey(burnEffect.name))
        {
            PrefabPool _prefabPools = new PrefabPool(burnEffect);
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["FireBottleItem"].CreatePrefabPool(_prefabPools);
        }

        poolItem = PoolManager.Pools["FireBottleItem"];
        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform _bottleItem = poolItem.Spawn(prefabProjectile);
        _bottleItem.transform.position = transform.position;
        _bottleItem.GetComponent<FireBottleControl>().SetParent(this);
        _bottleItem.GetComponent<FireBottleControl>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
