// Stand-in for PoolManager's SpawnPool: spawns Resources prefabs by name, keeps despawned instances inactive for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();
        readonly Dictionary<string, Stack<Transform>> despawned = new Dictionary<string, Stack<Transform>>();
        int count;

        void Awake()
        {
            if (poolName == "")
            {
                poolName = name.Replace("Pool", "");
            }
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefabName, pos, rot, transform);
        }

        public Transform Spawn(string prefabName, Transform parent)
        {
            return Spawn(prefabName, Vector3.zero, Quaternion.identity, parent);
        }

        Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            Transform inst;
            if (despawned.TryGetValue(prefabName, out var free) && free.Count > 0)
            {
                inst = free.Pop();
            }
            else
            {
                inst = Instantiate(Resources.Load<GameObject>(prefabName)).transform;
                // One counter spans all prefabs of this pool, so the first instance of a second
                // prefab gets 002; PoolManager numbers each prefab's instances apart.
                inst.name = prefabName + (++count).ToString("000");
            }
            inst.parent = parent;
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            spawned[inst] = prefabName;
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (!spawned.TryGetValue(instance, out var prefabName))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            if (!despawned.ContainsKey(prefabName))
            {
                despawned[prefabName] = new Stack<Transform>();
            }
            despawned[prefabName].Push(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.parent = transform;
        }
    }
}
