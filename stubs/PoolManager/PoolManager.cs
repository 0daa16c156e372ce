// Stand-in for PoolManager's PoolManager: the pools by name, filled by SpawnPool as pools wake.
// Global namespace: ShopGroupDisplay names PoolManager without `using PathologicalGames;` (SpawnPool stays there).
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static class PoolManager
{
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

    static PoolManager()
    {
        Host.Resetting += Pools.Clear;
    }
}
