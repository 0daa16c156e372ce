using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts on a fresh engine (no objects, no scenes) with empty PlayerPrefs and the game's statics cleared.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        PlayerData.coins = PlayerData.gems = PlayerData.highscore = -1;
        InventoryData.inventoryGroups = null;
    }

    public void Dispose()
    {
        Host.Reset();
    }
}
