/*
 * Sets up the bomb weapon's object pool and throws bombs from it. StartWeapon must run before
 * SpawnItem, since it assigns poolItem. Each SpawnItem takes a pooled bomb, puts it at the
 * thrower's position, and hands it this weapon and the target through BombController.
 */
using UnityEngine;
using PathologicalGames;

public class BombBehaviour : ExplosiveBehaviour
{
    public override void StartWeapon()
    {
        // The name check stops a second prefab pool being made for the same projectile when
        // StartWeapon runs again.
        if (!PoolManager.Pools["BombItem"].prefabPools.ContainsKey(prefabProjectile.name))
        {
            PrefabPool _prefabPools = new PrefabPool(prefabProjectile);
            _prefabPools.preloadAmount = 5;
            _prefabPools.limitAmount = 5;
            _prefabPools.limitInstances = true;
            _prefabPools.limitFIFO = true; // making it a FIFO queue ...
            _prefabPools.cullDespawned = false;
            PoolManager.Pools["BombItem"].CreatePrefabPool(_prefabPools);
        }
        poolItem = PoolManager.Pools["BombItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget)
    {
        base.SpawnItem(_posTarget);
        Transform _bomItem = poolItem.Spawn(prefabProjectile);
        _bomItem.transform.position = transform.position;
        _bomItem.GetComponent<BombController>().SetParent(this);
        _bomItem.GetComponent<BombController>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value)
    {
        base.UpdateItemDrop(value);
    }
}
