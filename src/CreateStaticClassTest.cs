/*
 * Loads a prefab by name from a Resources folder and spawns one instance of it.
 */
using UnityEngine;


public static class CreateStaticClassTest
{
    public static void CreatePrefab(string prefabName)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        MonoBehaviour.Instantiate(prefab);
    }
}
