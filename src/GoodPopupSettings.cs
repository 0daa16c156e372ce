/*
 * Settings popup that loads the sound-effect and music toggles from DataHolder when enabled and
 * writes each toggle change back through DataHolder. It also swaps the login and logout buttons to
 * match the login state it is given.
 */
using UnityEngine;
using Elnovex;

public class GoodPopupSettings : GoodPopupWindow {

    [SerializeField]
    private UIToggle loginToggle;
    [SerializeField]
    private UIButton login;
    [SerializeField]
    private UIButton logout;

    [SerializeField]
    private UIToggle sfx;
    [SerializeField]
    private UIToggle bgmx;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Reads the stored settings on every enable, so the toggles reflect values changed elsewhere.
    /// </summary>
    void OnEnable()
    {
        sfx.value = DataHolder.Instance.sfxSetting;
        bgmx.value = DataHolder.Instance.bgmSetting;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Exactly one of login and logout is left visible.
    /// </summary>
    public void OnUpdatedLogin(bool isLoggedIn)
    {
        Debug.Log("OnUpdatedLogin: " + isLoggedIn);
        if (isLoggedIn)
        {
            NGUITools.SetActive(login.gameObject, false);
            NGUITools.SetActive(logout.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(login.gameObject, true);
            NGUITools.SetActive(logout.gameObject, false);
        }
    }

    public void OnClickLogin()
    {
    }

    public void OnClickLogout()
    {
    }

    public void SfxToggle()
    {
        DataHolder.Instance.SetSFXSetting(sfx.value);
    }

    public void BgmxToggle()
    {
        DataHolder.Instance.SetBGMSetting(bgmx.value);
    }
}
