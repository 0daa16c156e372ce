using UnityEngine;
using DarkTonic.CoreGameKit;

/// <summary>
/// Spawns its prefab at its own position through PoolBoss and keeps the spawned one in _player.
/// </summary>
public class PlayerSpawnerExtended : MonoBehaviour
{
    [SerializeField]
    private Transform playerPrefab;

    [HideInInspector]
    public Transform _player;

    public bool IsSpawned
    {
        get
        {
            return _player != null && _player.gameObject.activeSelf;
        }
    }

    public Transform SpawnPlayer()
    {
        _player = PoolBoss.SpawnInPool(playerPrefab, transform.position, playerPrefab.rotation);
        return _player;
    }

    public void DespawnPlayer()
    {
        if (IsSpawned)
        {
            PoolBoss.Despawn(_player);
        }
    }
}
