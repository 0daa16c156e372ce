using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using MadLevelManager;

/// <summary>
/// Player data holder.
/// </summary>
[System.Serializable]
public class PlayerDataHolder
{
    /// <summary>
    /// Gets or sets the coins.
    /// </summary>
    /// <value>The coins.</value>
    [JsonName("c")]
    public int Coins
    {
        // c, g and s have no state of their own here. The getters read PlayerData and the setters
        // write to it, so deserializing already applies them.
        get
        {
            return PlayerData.Coins;
        }
        set
        {
            PlayerData.Coins = value;
        }
    }

    /// <summary>
    /// Gets or sets the gems.
    /// </summary>
    /// <value>The gems.</value>
    [JsonName("g")]
    public int Gems
    {
        get
        {
            return PlayerData.Gems;
        }
        set
        {
            PlayerData.Gems = value;
        }
    }

    /// <summary>
    /// Gets or sets the high score.
    /// </summary>
    /// <value>The high score.</value>
    [JsonName("s")]
    public int HighScore
    {
        get
        {
            return PlayerData.HighScore;
        }
        set
        {
            PlayerData.HighScore = value;
        }
    }

    [JsonIgnore]
    /// <summary>
    /// The inventory.
    /// </summary>
    public string inventory;

    /// <summary>
    /// Gets or sets the inventory.
    /// </summary>
    /// <value>The inventory.</value>
    [JsonName("i")]
    public string Inventory
    {
        // Export reads the live inventory, but import only keeps the string in inventory.
        // PlayerData.Import applies it afterwards.
        get
        {
            return PlayerData.InventoryString;
        }
        set
        {
            inventory = value;
        }
    }

    [JsonIgnore]
    /// <summary>
    /// The profile.
    /// </summary>
    public int profile;

    [JsonName("p")]
    /// <summary>
    /// Gets or sets the profile.
    /// </summary>
    /// <value>The profile.</value>
    public int Profile
    {
        // Export computes the first locked level live, but import only stores the number in
        // profile. PlayerData.Import applies it afterwards.
        get
        {
            return PlayerData.ExportProfile();
        }
        set
        {
            profile = value;
        }
    }
}

/// <summary>
/// Player data.
/// </summary>
[System.Serializable]
public class PlayerData
{
    [JsonIgnore]
    /// <summary>
    /// The coins.
    /// </summary>
    public static int coins = -1;

    [JsonIgnore]
    /// <summary>
    /// The gems.
    /// </summary>
    public static int gems = -1;

    [JsonIgnore]
    /// <summary>
    /// The highscore.
    /// </summary>
    public static int highscore = -1;

    [JsonName("c")]
    /// <summary>
    /// Gets or sets the coins.
    /// </summary>
    /// <value>The coins.</value>
    public static int Coins
    {
        get
        {
            return coins == -1 ? (coins = PlayerPrefs.GetInt("Coins")) : coins;
		}
		set
		{
			coins = value;

			// Listeners are told after the value is stored. The null check covers the case with no
			// subscribers.
			if (OnCoinsUpdated != null) {
				OnCoinsUpdated ();
			}
		}
	}

    [JsonName("g")]
    /// <summary>
    /// Gets or sets the gems.
    /// </summary>
    /// <value>The gems.</value>
    public static int Gems
    {
        get
        {
            return gems == -1 ? (gems = PlayerPrefs.GetInt("Gems")) : gems;
		}
		set
		{
			gems = value;

			if (OnGemsUpdated != null) {
				OnGemsUpdated ();
			}
		}
	}

	public delegate void CoinsUpdated();
	public delegate void GemsUpdated();

	public static event CoinsUpdated OnCoinsUpdated;
	public static event GemsUpdated OnGemsUpdated;

    [JsonName("s")]
    /// <summary>
    /// Gets or sets the high score.
    /// </summary>
    /// <value>The high score.</value>
    public static int HighScore
    {
        get
        {
            return highscore == -1 ? (highscore = PlayerPrefs.GetInt("HighScore")) : highscore;
        }
        set
        {
            highscore = value;
        }
    }

    [JsonName("i")]
    /// <summary>
    /// Gets or sets the inventory string.
    /// </summary>
    /// <value>The inventory string.</value>
    public static string InventoryString
    {
        get
        {
            return InventoryData.Export();
        }
        set
        {
            InventoryData.Import(value);
        }
    }

    [JsonName("p")]
    /// <summary>
    /// Gets or sets the profile int.
    /// </summary>
    /// <value>The profile int.</value>
    public static int ProfileInt
    {
        get
        {
            return ExportProfile();
        }
        set
        {
            ImportProfile(value);
        }
    }

    /// <summary>
    /// Exports the profile.
    /// </summary>
    /// <returns>The profile.</returns>
    public static int ExportProfile()
    {
        // Only group 0 and only entries of type Level count. Names must be "Level" followed by a
        // number, or int.Parse throws. If Level3 is the first locked level, this returns 3; with
        // five levels and none locked, it returns 6.
        List<MadLevelManager.MadLevelConfiguration.Level> levels = MadLevelConfiguration.GetActive().groups[0].GetLevels().FindAll((MadLevelManager.MadLevelConfiguration.Level x) => { return x.type == MadLevel.Type.Level; });
        int levelIndex = levels.Count + 1;

        for (int i = 0; i < levels.Count; i++)
        {
            Debug.Log("Level: " + levels[i].name);
            if (MadLevelProfile.IsLocked(levels[i].name))
            {
                levelIndex = int.Parse(levels[i].name.Replace("Level", string.Empty));
                break;
            }
        }

        return levelIndex;
    }

    /// <summary>
    /// Imports the profile.
    /// </summary>
    /// <param name="firstLockedLevel">First locked level.</param>
    public static void ImportProfile(int firstLockedLevel)
    {
        Debug.Log("ImportProfile: " + firstLockedLevel);
        List<MadLevelManager.MadLevelConfiguration.Level> levels = MadLevelConfiguration.GetActive().groups[0].GetLevels().FindAll((MadLevelManager.MadLevelConfiguration.Level x) => { return x.type == MadLevel.Type.Level; });
        for (int i = 0; i < levels.Count; i++)
        {
            // With firstLockedLevel 3, index 0 (Level1) is open and completed, index 1 is open,
            // and index 2 onward is locked. A value of 1 locks every level.
            MadLevelProfile.SetLocked(levels[i].name, (i + 1 > firstLockedLevel - 1));
            MadLevelProfile.SetCompleted(levels[i].name, (i + 2 < firstLockedLevel));
        }
    }

    /// <summary>
    /// Imports the inventory.
    /// </summary>
    /// <param name="json">Json.</param>
    public static void ImportInventory(string json)
    {
        InventoryData.Import(json);
    }


    /// <summary>
    /// Saves the gems.
    /// </summary>
    public static void SaveGems()
    {
        // Stores whatever the Gems getter returns.
        PlayerPrefs.SetInt("Gems", Gems);
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetInt("Gems", Gems);
        PlayerPrefs.SetInt("HighScore", HighScore);
    }

    /// <summary>
    /// Export this instance.
    /// </summary>
    public static string Export()
    {
        // A fresh holder is enough, because its getters read the current values.
        PlayerDataHolder holder = new PlayerDataHolder();

        return JsonWriter.Serialize(holder);
    }

    /// <summary>
    /// Import the specified json.
    /// </summary>
    /// <param name="json">Json.</param>
    public static void Import(string json)
    {
        // Deserializing already runs the Coins, Gems and HighScore setters, which write straight
        // to PlayerData. Profile and inventory land only in holder fields and are applied below.
        PlayerDataHolder holder = (PlayerDataHolder)JsonReader.Deserialize(json, typeof(PlayerDataHolder));

        Coins = holder.Coins;
        Gems = holder.Gems;
        HighScore = holder.HighScore;
        ImportProfile(holder.profile);
        ImportInventory(holder.inventory);
    }
}
