/*
 * Holds the PlayerPrefs key strings shared across the game, so code that writes a setting and code
 * that reads it use the same name.
 */
using UnityEngine;

public class PrefsKeyNames : MonoBehaviour 
{
    /// <summary>
    /// AnalyticsData.LevelComplete stores the number of the last boss level cleared under this key.
    /// </summary>
    public static string BOSS_CLEARED = "BossCleared";
    public static string LAST_BOSS_CLEARED_LEVEL_NO = "LastBossCleared";
    public static string MOBILE_ID_NO = "SavedMin";
    public static string USER_IN_PH = "UserInPH";
    public static string GOT_GOOD_REWARD = "GotGoodReward";
    public static string SHOWN_RATE_POPUP = "ShownRatePopup";
    public static string DID_RATE = "DidRate";
    public static string SHOWN_LOAD_POPUP = "ShownLoadPopup";
    public static string INITIAL_SAVED_DATA = "InitialSavedData";
    
}
