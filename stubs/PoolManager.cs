// Small working replacement for PoolManager (PathologicalGames): SpawnPool components that a scene holds register
// under their name in PoolManager.Pools; a pool spawns copies of its prefabs (re-using despawned ones, with the
// instance limit and first-in-first-out recycling), despawns them now or after a delay, and sends OnSpawned and
// OnDespawned to the instance's scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        public new SpawnPool this[string key]
        {
            get => TryGetValue(key, out var p) && p != null ? p : throw new KeyNotFoundException("No SpawnPool named " + key);
            set => base[key] = value;
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1, limitAmount = 100;
        public bool limitInstances, limitFIFO, cullDespawned;
        internal readonly List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();
        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The name in PoolManager.Pools (the object's name when empty).</summary>
        public string poolName = "";
        /// <summary>The prefabs that the pool holds from the start.</summary>
        public List<Transform> prefabs = new List<Transform>();
        [System.NonSerialized] readonly Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>();

        public Dictionary<string, PrefabPool> prefabPools => pools;

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name;
            PoolManager.Pools[poolName] = this;
            foreach (var p in prefabs) if (p != null) CreatePrefabPool(new PrefabPool(p));
        }
        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName);
        }

        public void CreatePrefabPool(PrefabPool prefabPool) => pools[prefabPool.prefab.name] = prefabPool;

        public Transform Spawn(string prefabName) =>
            pools.TryGetValue(prefabName, out var pp) ? Spawn(pp) : throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab " + prefabName);
        public Transform Spawn(Transform prefab)
        {
            if (!pools.TryGetValue(prefab.name, out var pp)) { pp = new PrefabPool(prefab); CreatePrefabPool(pp); }
            return Spawn(pp);
        }

        Transform Spawn(PrefabPool pp)
        {
            pp.spawned.RemoveAll(t => t == null); pp.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pp.despawned.Count > 0) { inst = pp.despawned[0]; pp.despawned.RemoveAt(0); }
            else if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount)
            {
                if (!pp.limitFIFO) return null;
                inst = pp.spawned[0]; pp.spawned.RemoveAt(0);
                inst.gameObject.BroadcastMessage("OnDespawned", this);
                inst.gameObject.SetActive(false);
            }
            else
            {
                inst = Object.Instantiate(pp.prefab.gameObject, transform).transform;
                inst.name = pp.prefab.name + "(Clone)" + (pp.spawned.Count + pp.despawned.Count + 1).ToString("000");
            }
            pp.spawned.Add(inst);
            if (inst.parent != transform) inst.SetParent(transform, false);
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", this);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            var pp = pools.Values.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp == null || instance == null) return;
            pp.spawned.Remove(instance);
            pp.despawned.Add(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", this);
            instance.gameObject.SetActive(false);
        }
        public void Despawn(Transform instance, float seconds)
        {
            if (isActiveAndEnabled) StartCoroutine(DespawnLater(instance, seconds)); else Despawn(instance);
        }
        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }
    }
}
