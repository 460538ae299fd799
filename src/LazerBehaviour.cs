/*
 * Sets up pooling for the laser weapon and spawns one laser controller at a fixed start point per
 * use, adding each use to an achievement.
 */
using PathologicalGames;
using UnityEngine;

public class LazerBehaviour : ExplosiveBehaviour {
    public override void StartWeapon() {
        // The name check means repeated StartWeapon calls add this prefab pool only once.
        if (!PoolManager.Pools["LazerItem"].prefabPools.ContainsKey(prefabProjectile.name)) {
            PrefabPool prefabPool = new PrefabPool(prefabProjectile);
            // At most 4 lasers exist, and with limitFIFO a spawn past the limit reuses the oldest
            // one.
            prefabPool.preloadAmount = 2;
            prefabPool.limitAmount = 4;
            prefabPool.limitInstances = true;
            prefabPool.limitFIFO = true;
            prefabPool.cullDespawned = false;
            PoolManager.Pools["LazerItem"].CreatePrefabPool(prefabPool);
        }

        poolItem = PoolManager.Pools["LazerItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget) {
        base.SpawnItem(_posTarget);

        SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Lazer Master", 1);

        var go = poolItem.Spawn(prefabProjectile);
        go.transform.position = new Vector3(-2.5f, 8f);
        // SetParent must run before Setup, because Setup enters the init state, which reads
        // lazerItem straight away.
        go.GetComponent<LazerController>().SetParent(this);
        go.GetComponent<LazerController>().Setup(_posTarget);
    }

    public override void UpdateItemDrop(int value) {
        base.UpdateItemDrop(value);
    }
}
