using UnityEngine;

/// <summary>
/// Sector config.
/// </summary>
[System.Serializable]
public class SectorConfig : ScriptableObject
{
    /// <summary>
    /// The sector prefab.
    /// </summary>
    public Sector prefab;
}
