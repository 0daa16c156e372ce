using UnityEngine;

public static class CreateStaticClass
{
	
	/// Instantiates the specified prefab from the Resources folder.  If the file is not found, nothing is instantiated.
	/// Params:
	/// prefabName - string:  the name of the prefab as it is saved in the resources folder
	public static void InstanstiatePrefab(string prefabName)
	{
		GameObject prefab = Resources.Load (prefabName) as GameObject;
		GameObject instance = GameObject.Instantiate (prefab);
		// Renaming the instance to the prefab name drops Unity's "(Clone)" suffix, so it can be
		// found by that name.
		instance.name = prefabName;
	}
}
