/*
 * Sets up the toxic pool with two prefabs, the thrown projectile and the lingering poison effect,
 * and spawns one projectile per use. Keeping both in one pool lets the explode state spawn effects
 * through the same poolItem.
 */
using PathologicalGames;
using UnityEngine;

public class ToxicBehaviour : ExplosiveBehaviour {
    /// <summary>
    /// Poison effect prefab that is spawned on each enemy the blast hits.
    /// </summary>
    public Transform toxicEffect;

    public override void StartWeapon() {
        if (!PoolManager.Pools["ToxicItem"].prefabPools.ContainsKey(prefabProjectile.name)) {
            PrefabPool prefabPool = new PrefabPool(prefabProjectile);
            prefabPool.preloadAmount = 5;
            prefabPool.limitAmount = 5;
            prefabPool.limitInstances = true;
            prefabPool.limitFIFO = true;
            prefabPool.cullDespawned = false;
            PoolManager.Pools["ToxicItem"].CreatePrefabPool(prefabPool);
        }

        // This has its own name check, so each prefab is registered once; both allow five live
        // instances and reuse the oldest past that.
        if (!PoolManager.Pools["ToxicItem"].prefabPools.ContainsKey(toxicEffect.name)) {
            PrefabPool prefabPool = new PrefabPool(toxicEffect);
            prefabPool.preloadAmount = 5;
            prefabPool.limitAmount = 5;
            prefabPool.limitInstances = true;
            prefabPool.limitFIFO = true;
            prefabPool.cullDespawned = false;
            PoolManager.Pools["ToxicItem"].CreatePrefabPool(prefabPool);
        }
        poolItem = PoolManager.Pools["ToxicItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget) {
        base.SpawnItem(_posTarget);

        var go = poolItem.Spawn(prefabProjectile);
        // The throw starts from this behaviour's position.
        go.transform.position = transform.position;
        go.GetComponent<ToxicControl>().SetParent(this);
        go.GetComponent<ToxicControl>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value) {
        base.UpdateItemDrop(value);
    }
}
