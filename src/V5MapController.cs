/*
 * Drives the level-select map. It decides on entry whether to show a rate-us popup, a daily gem
 * reward popup, or a delayed subscription check, and it loads the chosen level. OnEnable runs
 * before Start; it picks the initial boss display and caches the MadPanel that MadLevelEnabled
 * toggles. Activating an icon stores its name in levelname and updates the boss display, and
 * LoadThisScene loads that name. Rating state lives in PlayerPrefs keys shared by Start,
 * ShowRatePopup and RatePopupCallback.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
using DarkTonic.MasterAudio;
using Elnovex;
using EasyEditor;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Pairs a boss display name with a scene name; ChangeSprite matches only on bossName.
/// </summary>
[System.Serializable]
public class Boss
{
	public string bossName;
	public string sceneName;
}

public class V5MapController : MonoBehaviour
{
	public UILabel   coins;
	public UILabel   gems;
	public UILabel   bossname;
	public UISprite  bossSprite;
	public UISprite  fightSprite;
	public UIButton  fight;
	public GameObject fightContainer;
	public V5MapControllerListener boss;
	public MadLevelManager.MadLevelAbstractLayout   madlevelLayout;
	public string level;
	public string unlockLevel;
	string levelname;

	/// <summary>
	/// Assigned at the end of OnEnable, so MadLevelEnabled depends on OnEnable having run and on a
	/// panel existing.
	/// </summary>
	private MadPanel panel;

	[Inspector]
	public void Reset ()
	{
		MadLevelProfile.Reset ();
	}

	[Inspector]
	public void CompleteLevel ()
	{
		MadLevelProfile.SetCompleted (level, true);
	}

	// Use this for initialization
	void Start ()
	{
		// These lines log only whether each key exists, not its value.
		Debug.Log ("PrefsKeyNames.GOT_GOOD_REWARD: " + PlayerPrefs.HasKey(PrefsKeyNames.GOT_GOOD_REWARD));
		Debug.Log ("PrefsKeyNames.BOSS_CLEARED: " + PlayerPrefs.HasKey(PrefsKeyNames.BOSS_CLEARED));
		Debug.Log ("PrefsKeyNames.SHOWN_RATE_POPUP: " + PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_RATE_POPUP));
		Debug.Log ("PrefsKeyNames.DID_RATE: " + PlayerPrefs.HasKey(PrefsKeyNames.DID_RATE));
		Debug.Log ("PrefsKeyNames.LAST_BOSS_CLEARED_LEVEL_NO: " + PlayerPrefs.HasKey(PrefsKeyNames.LAST_BOSS_CLEARED_LEVEL_NO));

		AndroidGoogleAnalytics.instance.SendView("Level Select");
		bool handled = false;
		// First branch: a good reward or a boss clear shows the rate popup as long as
		// SHOWN_RATE_POPUP is unset.
		if (PlayerPrefs.HasKey (PrefsKeyNames.GOT_GOOD_REWARD) || PlayerPrefs.HasKey (PrefsKeyNames.BOSS_CLEARED))
		{
			if (!PlayerPrefs.HasKey (PrefsKeyNames.SHOWN_RATE_POPUP))
			{
				ShowRatePopup ();
				handled = true;
			}
		}
		// Second branch: the popup was shown but the user has not rated. A pending good reward
		// shows it again. Otherwise it reappears only when BOSS_CLEARED exceeds the value stored
		// at the last showing: 4 against 3 shows it, ShowRatePopup stores 4, and a later visit
		// with 4 does not show it.
		if (!handled && PlayerPrefs.HasKey (PrefsKeyNames.SHOWN_RATE_POPUP) && !PlayerPrefs.HasKey (PrefsKeyNames.DID_RATE))
		{
			if (PlayerPrefs.HasKey (PrefsKeyNames.GOT_GOOD_REWARD) || PlayerPrefs.HasKey (PrefsKeyNames.BOSS_CLEARED))
			{
				if (PlayerPrefs.HasKey (PrefsKeyNames.GOT_GOOD_REWARD))
					ShowRatePopup ();
				else {
					if (PlayerPrefs.GetInt (PrefsKeyNames.BOSS_CLEARED) > PlayerPrefs.GetInt (PrefsKeyNames.LAST_BOSS_CLEARED_LEVEL_NO))
						ShowRatePopup ();
					else {
						// Returning here, or at the check in the third branch, skips the gem popup
						// and the reset of initSubCheckDone at the end.
						if (!BackendController.Instance.IsSubsActivated)
							return;
						Invoke ("CallSub", 0.34f);
					}
				}
				handled = true;
			}
		}

		// Third branch: the delayed subscription check runs only when subscriptions are active,
		// the initial check is not done, and USER_IN_PH is 1.
		if (!handled) {
			if (!BackendController.Instance.IsSubsActivated)
				return;

			if (!BackendController.Instance.initSubCheckDone && PlayerPrefs.GetInt (PrefsKeyNames.USER_IN_PH) == 1) {
				Invoke ("CallSub", 0.34f);
			}
		}

		// The count is zeroed right after the popup is queued, so the reward is announced once;
		// its button runs CollectGemReward, which schedules the subscription check.
		if (BackendController.Instance.dailyGemRewardCnt != 0) {
			PopupCore.instance.ShowGeneric1ButtonPopup ("Congratulations!!!",
				"YOU HAVE RECEIVED " + BackendController.Instance.dailyGemRewardCnt + " GEMS.",
				"AWESOME",
				CollectGemReward,
				new List<PopupDecors> { PopupDecors.Overlay });
			BackendController.Instance.dailyGemRewardCnt = 0;
		}
		BackendController.Instance.initSubCheckDone = false;
	}

	/// <summary>
	/// Re-enables map input. Index 0 requests a rating and sets DID_RATE, which keeps Start's
	/// second branch from offering the popup again. Any other index leaves DID_RATE unset, so the
	/// popup can return. After that, the same delayed subscription check as in Start's third branch
	/// follows.
	/// </summary>
	public void RatePopupCallback (int idx)
	{
		MadLevelEnabled (true);
		if (idx == 0) {
			UniRate.Instance.RateIfNetworkAvailable ();
			PlayerPrefs.SetInt (PrefsKeyNames.DID_RATE, 1);
		} else {
		}
		if (!BackendController.Instance.IsSubsActivated)
			return;

		if (!BackendController.Instance.initSubCheckDone && PlayerPrefs.GetInt (PrefsKeyNames.USER_IN_PH) == 1) {
			Invoke ("CallSub", 0.34f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Switches panel input and layout dragging together, so the map ignores touches while a popup
	/// is open.
	/// </summary>
	public void MadLevelEnabled (bool isEnabled)
	{
		panel.ignoreInput = !isEnabled;
		madlevelLayout.gameObject.GetComponentInChildren<MadDragStopDraggable> ().enabled = isEnabled;
	}

	/// <summary>
	/// Called by name through Invoke, so renaming this method silently breaks every delayed call to
	/// it.
	/// </summary>
	void CallSub ()
	{
		BackendController.Instance.SubCheck ();
	}

	/// <summary>
	/// PlayerPrefs change before the popup opens: the current BOSS_CLEARED becomes the comparison
	/// baseline, a pending good reward is consumed, and SHOWN_RATE_POPUP moves Start from its first
	/// branch to its second.
	/// </summary>
	public void ShowRatePopup ()
	{
		PlayerPrefs.SetInt (PrefsKeyNames.LAST_BOSS_CLEARED_LEVEL_NO, PlayerPrefs.GetInt (PrefsKeyNames.BOSS_CLEARED));
		PlayerPrefs.DeleteKey (PrefsKeyNames.GOT_GOOD_REWARD);
		PlayerPrefs.SetInt (PrefsKeyNames.SHOWN_RATE_POPUP, 1);
		GoodPopupManager.instance.ShowGenericPopup ("Rate-popup",  	//custom popup name defined in GoodPopupManager
			"RATE US!", //title
			"Please rate us!", //message
			"Rate    stars", //ok button label
			"Remind me later",  //no button label
			RatePopupCallback, //callback function to execute when one of the buttons is pressed
			null); //no decors
	}

	public void CollectGemReward (int i)
	{
		Invoke ("CallSub", 0.34f);
	}

	public void OnEnable ()
	{
		// Until Level01 is completed, the map preselects its icon with fight enabled. After that,
		// fight stays disabled until ChangeSprite matches a boss from an activated icon.
		if (!MadLevelProfile.IsCompleted ("Level01")) {
			// Finds the GameObject named exactly "Level01"; FocusIcon activates it half a second
			// later.
			MadLevelIcon levelComponent = GameObject.Find ("Level01").GetComponent<MadLevelIcon> ();
			MadLevelProfile.GetLevelBoolean ("levelName", "propertyName");
			StartCoroutine (FocusIcon (levelComponent));
			bossname.text = "skull Castle";
			bossSprite.spriteName = "skullcastle";
			fight.isEnabled = true;
			levelname = "Level01";
		} else {
			bossname.text = "Select Level";
			bossSprite.spriteName = "smith";
			fight.isEnabled = false;
		}
		panel = MadPanel.UniqueOrNull ();
	}

	[Inspector]
	public void Settings ()
	{
		GoodPopupManager.instance.ShowSettingsPopup (OnButtonCallback, OnToggleCallback);
	}

	public void OnButtonCallback (int index)
	{
		// Index 1 leaves the map for the Credits scene; index 0 does nothing here.
		if (index == 0) {
			//continue clicked
		} else if (index == 1) {
			//exit clicked
			SceneManager.LoadScene ("Credits");
		}
	}

	/// <summary>
	/// call back for boolean field
	/// </summary>
	public void OnToggleCallback (List<bool> isOn)
	{
	}

	/// <summary>
	/// bossNames is a comma-separated list of boss names. Each name that matches overwrites the sprite
	/// and label, so the last match wins. Names with no match leave fight unchanged.
	/// </summary>
	public void ChangeSprite (string bossNames)
	{
		// Split does not trim, so "Ogre, Troll" yields " Troll", which matches only a bossName
		// with that leading space. The sprite name is taken from bossName, so each boss needs a
		// sprite with the same name.
		string[] bossArray = bossNames.Split (',');
		foreach (string boss in bossArray) {
			for (var i = 0; i < this.boss.boss.Length; i++) {
				if (boss == this.boss.boss [i].bossName) {
					bossSprite.spriteName = this.boss.boss [i].bossName;
					fight.isEnabled = true;
					bossname.text = this.boss.boss [i].bossName;
				}
			}
		}
	}

	public void LoadLevelScene (MadLevelIcon madIcon)
	{

	}

	public void LoadThisScene ()
	{
		// levelname is set by OnEnable for an uncompleted Level01 or by OnIconActivate; otherwise
		// it is still null here.
		MadLevel.LoadLevelByName (levelname);
	}

	public void OnIconActivate (MadLevelIcon madIcon)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");
		fightContainer.SetActive (true);
		// The icon's GameObject name is what LoadThisScene later loads.
		levelname = madIcon.name;
		ChangeSprite (madIcon.level.arguments);
	}

	public void OnIconDeactivate (MadLevelIcon madicon)
	{

	}

	public IEnumerator FocusIcon (MadLevelIcon icon)
	{
		yield return new WaitForSeconds (0.5f);
		madlevelLayout.Activate (icon);
	}
}
