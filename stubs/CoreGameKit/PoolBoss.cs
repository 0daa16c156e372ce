// Stand-in for Core GameKit's PoolBoss: pools of clones per prefab name, settings from poolItems (or unlimited when the
// prefab is not listed); Despawn deactivates a clone for reuse and destroys objects PoolBoss did not spawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DarkTonic.CoreGameKit
{
    public class PoolBoss : MonoBehaviour
    {
        private static readonly Dictionary<string, PoolItemInstanceList> pools = new Dictionary<string, PoolItemInstanceList>();

        public List<PoolBossItem> poolItems = new List<PoolBossItem>();
        public List<PoolBossCategory> _categories = new List<PoolBossCategory>();

        static PoolBoss()
        {
            Host.Resetting += () =>
            {
                pools.Clear();
                Instance = null;
            };
        }

        public static PoolBoss Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        // The pool of a prefab name; a prefab listed in poolItems gets its pool (and preloaded clones) on first use.
        public static PoolItemInstanceList PoolItemInfoByName(string itemName)
        {
            PoolItemInstanceList pool;
            if (!pools.TryGetValue(itemName, out pool) && Instance != null)
            {
                var item = Instance.poolItems.Find(i => i.prefabTransform != null && i.prefabTransform.name == itemName);
                if (item != null)
                {
                    pool = CreatePool(item.prefabTransform, item);
                }
            }
            return pool;
        }

        private static PoolItemInstanceList CreatePool(Transform prefab, PoolBossItem settings)
        {
            var pool = new PoolItemInstanceList { SourceTrans = prefab, Settings = settings };
            pools[prefab.name] = pool;
            for (int i = 0; settings != null && i < settings.instancesToPreload; i++)
            {
                var clone = NewClone(pool);
                clone.gameObject.SetActive(false);
                pool.DespawnedClones.Add(clone);
            }
            return pool;
        }

        private static Transform NewClone(PoolItemInstanceList pool)
        {
            var clone = Object.Instantiate(pool.SourceTrans);
            clone.name = pool.SourceTrans.name + " (Clone " + (pool.SpawnedClones.Count + pool.DespawnedClones.Count + 1) + ")";
            return clone;
        }

        public static Transform SpawnInPool(Transform transToSpawn, Vector3 position, Quaternion rotation)
        {
            // Here a prefab that is not listed in poolItems gets an unlimited pool of its own.
            // Core GameKit's PoolBoss instead logs that the item is not in PoolBoss and returns
            // null.
            var pool = PoolItemInfoByName(transToSpawn.name) ?? CreatePool(transToSpawn, null);
            pool.SpawnedClones.RemoveAll(t => t == null);
            pool.DespawnedClones.RemoveAll(t => t == null);
            Transform clone;
            if (pool.DespawnedClones.Count > 0)
            {
                clone = pool.DespawnedClones[0];
                pool.DespawnedClones.RemoveAt(0);
            }
            else if (pool.SpawnedClones.Count < pool.Limit)
            {
                clone = NewClone(pool);
            }
            else
            {
                Debug.Log("PoolBoss: no more clones of " + transToSpawn.name + " allowed");
                return null;
            }
            pool.SpawnedClones.Add(clone);
            clone.position = position;
            clone.rotation = rotation;
            clone.gameObject.SetActive(true);
            clone.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return clone;
        }

        public static void Despawn(Transform transToDespawn)
        {
            foreach (var pool in pools.Values)
            {
                if (pool.DespawnedClones.Contains(transToDespawn))
                {
                    return;
                }
                if (pool.SpawnedClones.Remove(transToDespawn))
                {
                    transToDespawn.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
                    transToDespawn.gameObject.SetActive(false);
                    pool.DespawnedClones.Add(transToDespawn);
                    return;
                }
            }
            Object.Destroy(transToDespawn.gameObject);
        }

        public static void DespawnAllPrefabs()
        {
            foreach (var pool in new List<PoolItemInstanceList>(pools.Values))
            {
                foreach (var clone in pool.SpawnedClones.ToArray())
                {
                    if (clone != null)
                    {
                        Despawn(clone);
                    }
                }
            }
        }
    }

    public class PoolItemInstanceList
    {
        public Transform SourceTrans;
        public PoolBossItem Settings;
        public readonly List<Transform> SpawnedClones = new List<Transform>();
        public readonly List<Transform> DespawnedClones = new List<Transform>();

        // Most clones alive at once: the preloaded count, or the hard limit (none when 0) if more may be made.
        public int Limit
        {
            get
            {
                if (Settings == null || (Settings.allowInstantiateMore && Settings.itemHardLimit <= 0))
                {
                    return int.MaxValue;
                }
                return Settings.allowInstantiateMore ? Settings.itemHardLimit : Settings.instancesToPreload;
            }
        }
    }

    [Serializable]
    public class PoolBossItem
    {
        public Transform prefabTransform;
        public int instancesToPreload = 1;
        public bool isExpanded;
        public bool allowInstantiateMore;
        public int itemHardLimit;
        public bool logMessages;
        public string categoryName;
    }

    [Serializable]
    public class PoolBossCategory
    {
        public string CatName;
    }
}
