using UnityEngine;

/// <summary>
/// Stays on an enemy in an exported sector: the grid cell the editor placed it on and the path prefab
/// it follows, which LevelConfig pools under "paths".
/// </summary>
public class WaveTriggeredSpawnerListener : MonoBehaviour
{
    public Vector2 gridIndex;
    public Transform pathPrefab;
}
