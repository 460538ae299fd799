/*
 * Prepares the light-shock prefab pool and spawns one controller per use, adding each use to an
 * achievement.
 */
using PathologicalGames;
using UnityEngine;

public class LightShockBehaviour : ExplosiveBehaviour {
    public override void StartWeapon() {
        // The name check keeps repeated StartWeapon calls from adding a second prefab pool.
        if (!PoolManager.Pools["LightShockItem"].prefabPools.ContainsKey(prefabProjectile.name)) {
            PrefabPool prefabPool = new PrefabPool(prefabProjectile);
            // Five instances are preloaded and at most five exist; with limitFIFO, a spawn past
            // that reuses the oldest.
            prefabPool.preloadAmount = 5;
            prefabPool.limitAmount = 5;
            prefabPool.limitInstances = true;
            prefabPool.limitFIFO = true;
            prefabPool.cullDespawned = false;
            PoolManager.Pools["LightShockItem"].CreatePrefabPool(prefabPool);
        }

        poolItem = PoolManager.Pools["LightShockItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget) {
        base.SpawnItem(_posTarget);

        SingletonMono<AchievementManager>.instance.AddProgressToAchievement("God Of Light", 1);

        var go = poolItem.Spawn(prefabProjectile);
        go.GetComponent<LightShockController>().SetParent(this);
        // SetParent comes first because the state that Setup enters reads lightShockItem.
        go.GetComponent<LightShockController>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value) {
        base.UpdateItemDrop(value);
    }
}
