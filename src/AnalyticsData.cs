/*
 * Keeps one persistent object that tracks which sector levels are active and the player's coin
 * count at a set point, and turns game moments into Google Analytics events through the Android
 * analytics singleton. ClearSectorList empties the sector list and records the coin baseline.
 * LevelComplete later reads the current coins and reports the gain since that baseline, so
 * ClearSectorList has to run before a level for that figure to mean anything. AddSector and
 * RemoveSector maintain the list that PlayerDeath reads, so a death is labelled with the first
 * active sector or, if there is none, with the current level name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsData : MonoBehaviour
{
    public List<string> activeSectors;

    public int initCoinsVal = 0;
    public int sceneCompleteCoinsVal = 0;

    public static AnalyticsData _instance { get; private set; }
 
    /// <summary>
    /// When no instance exists, this creates a new GameObject and adds the component to it. That
    /// component's Awake runs during AddComponent, registers it as the instance and keeps it across
    /// scene loads.
    /// </summary>
    public static AnalyticsData Instance()
    {
        if (_instance == null)
        {
            var obj = new GameObject("AnalyticsData");
            _instance = obj.AddComponent<AnalyticsData>();
        }
        else
        {
            return _instance;
        }
        return _instance;
    }

	private void Awake()
	{
        // A second copy, such as one in a scene that loads again, destroys its own GameObject so
        // the first instance stays the only one.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
	}
 
    void OnEnable()
    {
    }
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public static void ClearSectorList()
    {

        Instance().activeSectors = new List<string>();
        // The coin count at this moment is the baseline that LevelComplete subtracts.
        Instance().initCoinsVal = PlayerData.Coins;
    }

    public void AddSector(string newSector)
    {
        if (activeSectors == null)
        {
            activeSectors = new List<string>();
        }

        // The match ignores case and looks for a substring, so "Sector2" and "MySECTOR" are both
        // kept and other names are dropped.
        if (!newSector.ToLower().Contains("sector")) return; // we're only adding sector levels

        activeSectors.Add(newSector);
    }

    public void RemoveSector(string delSector)
    {
        int delCellNo = -1;
        // When a name appears more than once, the loop keeps the last matching index, so only that
        // one copy is removed.
        for (int i = 0; i < activeSectors.Count; i++)
        {
            if (delSector == activeSectors[i])
            {
                delCellNo = i;
            }
        }

        if (delCellNo >= 0)
        {
            activeSectors.RemoveAt(delCellNo);
        } 
    }

    public string CurrentActiveSector()
    {
        // The earliest sector still in the list, at index 0, counts as current. The result is null
        // if the list was never created or is empty.
        if (activeSectors != null && activeSectors.Count > 0)
        {
            return activeSectors[0];
        }
        else
        {
            return null;
        }
    }


    public static void LevelComplete(string levelId, int coinsCollected)
    {
        Instance().sceneCompleteCoinsVal = PlayerData.Coins;

        // Example: a baseline of 120 coins and 175 now gives 55 coins, which goes with the second
        // event.
        int totalCoinsRewarded = Instance().sceneCompleteCoinsVal - Instance().initCoinsVal;
        
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Level completion", levelId);
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Collected coins for " + levelId, levelId + " coins", totalCoinsRewarded);
    
        // The PlayerPrefs key works as a one-time flag. The first completion of any id containing
        // "25" sends the event and stores the key, and later completions skip it.
        if (levelId.Contains("25") && !PlayerPrefs.HasKey("FinalLevelComplete"))
        {
            PlayerPrefs.SetInt("FinalLevelComplete", 0);
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Final Level Complete", "First completion", 1);
        }

        // Expects ids like "Level6", which parse to 6. Any other form makes int.Parse throw, and
        // the boss step below does not run.
        int levelNo = int.Parse(levelId.Replace("Level", string.Empty));

        // Every third level counts as a boss level and its number is saved. Level 3 also sends the
        // subscription prompt event.
        if (levelNo % 3 == 0)
        {
            PlayerPrefs.SetInt(PrefsKeyNames.BOSS_CLEARED, levelNo);
            if (levelNo == 3)
            {
                SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Subscription", "Subscription Prompt", "Free Trial Ended");
            }
        }
    }

    public static void PlayerDeath()
    {
        // Uses the active sector name when there is one, otherwise the level name from
        // MadLevelManager.
        if (!String.IsNullOrEmpty(Instance().CurrentActiveSector()))
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Player death", Instance().CurrentActiveSector(), 1);
        }
        else
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Player death", MadLevelManager.MadLevel.currentLevelName, 1);
        }
    }

    public static void PurchasedWeapon(string weaponId)
    {
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Game Stats", "Item Bought", weaponId, 1);
    }
}
