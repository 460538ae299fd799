/*
 * Sets up pooling for time-freeze charges and spawns one controller per use. Enabling the
 * component resets the achievement to 0 and each use adds 1, so it counts uses since the last
 * enable.
 */
using PathologicalGames;
using UnityEngine;

public class TimeFreezeBehaviour : ExplosiveBehaviour {
    void OnEnable() {
        SingletonMono<AchievementManager>.instance.SetProgressToAchievement("Nobody Move", 0);
    }

    public override void StartWeapon() {
        // The prefab name check means repeated StartWeapon calls create the prefab pool only once.
        if (!PoolManager.Pools["TimeFreezeItem"].prefabPools.ContainsKey(prefabProjectile.name)) {
            PrefabPool prefabPool = new PrefabPool(prefabProjectile);
            prefabPool.preloadAmount = 5;
            prefabPool.limitAmount = 5;
            prefabPool.limitInstances = true;
            prefabPool.limitFIFO = true;
            prefabPool.cullDespawned = false;
            PoolManager.Pools["TimeFreezeItem"].CreatePrefabPool(prefabPool);
        }

        poolItem = PoolManager.Pools["TimeFreezeItem"];

        base.StartWeapon();
    }

    public override void SpawnItem(Vector3 _posTarget) {
        base.SpawnItem(_posTarget);

        SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Nobody Move", 1);

        // No target is passed, because the freeze state places itself at a fixed point and acts on
        // all listed enemies.
        var go = poolItem.Spawn(prefabProjectile);
        go.GetComponent<TimeFreezeController>().SetParent(this);
        go.GetComponent<TimeFreezeController>().Setup();
    }

    public override void UpdateItemDrop(int value) {
        base.UpdateItemDrop(value);
    }
}
