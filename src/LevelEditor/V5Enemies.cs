using UnityEngine;

/// <summary>
/// Editor part of an enemy in a sector. Its grid cell is the one kept by the WaveTriggeredSpawnerListener
/// beside it; Export removes this component and the PathHandle child.
/// </summary>
public class V5Enemies : EditorGameObject
{
    public GameObject path;

    public Vector2 gridIndex
    {
        get
        {
            return GetComponent<WaveTriggeredSpawnerListener>().gridIndex;
        }
    }

    /// <summary>
    /// Copies the item's prefab and adds the editor parts: a listener for its cell and path, a PathHandle
    /// child and this component with the item's type.
    /// </summary>
    public static V5Enemies CreateNew(V5Item item)
    {
        GameObject obj = Instantiate(item.prefab);
        obj.AddComponent<WaveTriggeredSpawnerListener>();
        GameObject handle = new GameObject("PathHandle");
        handle.transform.parent = obj.transform;
        handle.transform.localPosition = Vector3.zero;
        handle.AddComponent<PathHandle>();
        V5Enemies enemies = obj.AddComponent<V5Enemies>();
        enemies.itemType = item.type;
        return enemies;
    }

    /// <summary>
    /// The listener gets the path too, so the exported sector still names it for pooling.
    /// </summary>
    public void AddPath(GameObject pathPrefab)
    {
        path = pathPrefab;
        GetComponent<WaveTriggeredSpawnerListener>().pathPrefab = pathPrefab.transform;
    }
}
