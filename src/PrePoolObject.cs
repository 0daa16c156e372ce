/*
 * Renames its object on Start after the prefab's pool item, numbered one past that item's spawned
 * and despawned clones; for example, 3 and 2 give Clone 6. Without a pool item it logs and keeps
 * its name.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class PrePoolObject : MonoBehaviour {
    [SerializeField]
    private Transform prefab;

    public PrePoolObject()
    {
    }

    private void Start()
    {
        var obj = PoolBoss.PoolItemInfoByName( prefab.name );
        if(obj == null)
        {
            Debug.Log("pool is null");
            return;
        }

        int num = obj.DespawnedClones.Count + obj.SpawnedClones.Count + 1;

        gameObject.name = prefab.name + " (Clone " + num + ")";
    }

    private void Update()
    {
    }
}
