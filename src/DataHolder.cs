using UnityEngine;

/// <summary>
/// The sound and music settings, kept in PlayerPrefs; both are on until switched off.
/// </summary>
public class DataHolder
{
    private static DataHolder _instance = new DataHolder();

    public static DataHolder Instance
    {
        get
        {
            return _instance;
        }
    }

    public bool sfxSetting
    {
        get
        {
            return PlayerPrefs.GetInt("SfxSetting", 1) == 1;
        }
    }

    public bool bgmSetting
    {
        get
        {
            return PlayerPrefs.GetInt("BgmSetting", 1) == 1;
        }
    }

    public void SetSFXSetting(bool on)
    {
        PlayerPrefs.SetInt("SfxSetting", on ? 1 : 0);
    }

    public void SetBGMSetting(bool on)
    {
        PlayerPrefs.SetInt("BgmSetting", on ? 1 : 0);
    }
}
