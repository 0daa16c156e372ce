using System;
using System.IO;
using DarkTonic.CoreGameKit;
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

    /// <summary>
    /// World variables as a scene declares them: a tracker with a WorldVariable child each (name, starting value).
    /// </summary>
    internal static void Vars(params (string name, int value)[] vars)
    {
        Vars(Array.ConvertAll(vars, v => (v.name, v.value, (string)null)));
    }

    internal static void Vars(params (string name, int value, string changeEvent)[] vars)
    {
        var tracker = new GameObject("WorldVariables");
        tracker.SetActive(false);
        tracker.AddComponent<WorldVariableTracker>();
        foreach (var (name, value, changeEvent) in vars)
        {
            var variable = new GameObject(name).AddComponent<WorldVariable>();
            variable.startingValue = value;
            if (changeEvent != null)
            {
                variable.changeCustomEventsToFire.Add(changeEvent);
            }
            variable.transform.parent = tracker.transform;
        }
        tracker.SetActive(true);
    }

    internal static InGameWorldVariable Var(string name) => WorldVariableTracker.GetWorldVariable(name);
}
