/*
 * Runs the game's subscription and mobile-registration flow against a remote service and drives
 * the popups that go with it. At start it checks the game version and the player's region. Later
 * calls pack request fields into JSON and hand them to a single POST coroutine, which races a
 * timeout coroutine. Replies are split on '|' and routed by HandleResponse to the next popup or
 * request. The shared backState field records which step is in flight, so retry buttons and error
 * handling know what to resend or fall back to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elnovex;
using MadLevelManager;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using UnityEngine.Events;
using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;

/// <summary>
/// Singleton component that persists across scenes. Every request goes through Serialize and
/// SetJSPParams, and every reply through HandleResponse or ErrorCallBack.
/// </summary>
public class BackendController : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to wake. Later duplicates destroy themselves, so other scripts can
	/// reach the surviving one through this property.
	/// </summary>
	public static BackendController Instance { get; private set;}

	/// <summary>
	/// The step currently in flight. RepeatServerCall uses it to pick what to resend, and the error
	/// paths use MYSTERYBOX_FETCHDATA to fall back to a local reward instead of showing a retry
	/// popup.
	/// </summary>
	public enum BackEndCheckState
	{
		REGISTER,
		VERIFY,
		RETAKE_CONTROL,
		SUBSCRIPTION_CHECK,
		SUBSCRIPTION_OKAY,
		VERSION_IP_CHECK,
		MYSTERYBOX_FETCHDATA
	}

	/// <summary>
	/// Result of RollReward, held in itemReward for whatever plays the reward animation.
	/// </summary>
	public enum ItemReward
	{
		COINS_CNT25,
		COINS_CNT100,
		GEMS_CNT1,
		GEMS_CNT5,
		REAL_WORLD
	}

	object obj;

	/// <summary>
	/// Mobile number typed into the registration popup. Requests built during registration,
	/// verification and retake all send it as their first field.
	/// </summary>
	string minInputVal = string.Empty;

	/// <summary>
	/// Last request payloads. SetJSPParams reads these when it starts, so each Serialize call
	/// overwrites the previous pair before the next form is built.
	/// </summary>
	string subsData;
	string saveData;
	/// <summary>
	/// Second '|' field of the last reply. When the reply's saveResStat is "1" it is also copied
	/// into PlayerPrefs as the initial saved data.
	/// </summary>
	string serverSavedData;

	[HideInInspector]
	public JSPCallParams jspCallParams;

	[HideInInspector]
	public GameObject v5Map;

	public string versionNumber;
	public bool IsSubsActivated;

	/// <summary>
	/// Gem count parsed from a successful subscription reply and added to PlayerData.Gems. It is
	/// reset to zero only when the congratulation popup is shown.
	/// </summary>
	[HideInInspector]
	public int dailyGemRewardCnt = 0;

	/// <summary>
	/// Cached result of CheckUnlockLevelsCount. OnPressMysteryBoxCallback reads this stored value
	/// without recounting.
	/// </summary>
	[HideInInspector]
	public int unlockedLevels;

	[HideInInspector]
	public string subsUrl = "http://203.0.113.10/services/voltesv/api/input.jsp";
	[HideInInspector]
	public string ipCheckUrl = "http://203.0.113.10/services/voltesv/api/checker/input.jsp";

	/// <summary>
	/// Set true when the startup region check leads into SubCheck. While true, gem rewards are
	/// still added but the congratulation popup is skipped.
	/// </summary>
	[HideInInspector]
	public bool initSubCheckDone;

	string verifCodeInput;
	bool verifCodeToggle;

	/// <summary>
	/// Written before each request is sent, or when a reply moves the flow to a new step.
	/// </summary>
	[HideInInspector]
	public BackEndCheckState backState;

	/// <summary>
	/// Seconds TimeOutHandler waits before it abandons the POST coroutine.
	/// </summary>
	public float timeOutDuration = 30f;
	[HideInInspector]
	public SavedData savedData;
	string strSaveData;

	int randomNumber;
	[HideInInspector]
	public ItemReward	  itemReward;

	/// <summary>
	/// The startup version and region check runs only when IsSubsActivated is set in the inspector.
	/// </summary>
	void Start () {
		dailyGemRewardCnt = 0;
		initSubCheckDone = false;
		if(IsSubsActivated)
			CheckLocAndVer();
	}

	/// <summary>
	/// Singleton setup. A second copy destroys its own GameObject and returns early, so it never
	/// replaces Instance or allocates the parameter objects.
	/// </summary>
	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		else
		{
			Instance = this;
		}
		
		jspCallParams = new JSPCallParams();
		savedData = new SavedData();
		// Keeps the controller and its running coroutines alive through scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Pressing Q hides the input popup.
	/// </summary>
	void Update () {
		if(Input.GetKeyUp(KeyCode.Q))
		{
			GoodPopupManager.instance.HideInput();
		}
	}

	/// <summary>
	/// Starts a subscription check once enough levels are unlocked. If no mobile number is stored
	/// yet, the registration popup opens instead.
	/// </summary>
	public void SubCheck()
	{
		CheckUnlockLevelsCount();
		// With five unlocked "Level" entries CheckUnlockLevelsCount returns 4, which passes this
		// check. With four it returns 3, and nothing happens.
		if(unlockedLevels >= 4)
		{
			if(!UnityEngine.PlayerPrefs.HasKey(PrefsKeyNames.MOBILE_ID_NO)) {
				InitiatePopup();		
			}
			else {
				GoodPopupManager.instance.HideInput();
				GoodPopupManager.instance.ShowLoadingPopup();

				SubsDataParams  subsDataParams = new SubsDataParams();
				// Code "3" is among the codes HandleResponse switches on. The exported player data
				// rides along as the save payload.
				subsDataParams.SetValues(PlayerPrefs.GetString(PrefsKeyNames.MOBILE_ID_NO), 
	                               	"3",
	                               	string.Empty,
	                               	string.Empty);

				Serialize(subsDataParams, PlayerData.Export());

				// Set after Serialize has already started the coroutine, so a retry in this state
				// calls SubscriptionCheckButton and then SubCheck again.
				backState = BackEndCheckState.SUBSCRIPTION_CHECK;
			}
		}
	}

	/// <summary>
	/// Turns the request object into JSON and the save object into a string, with null giving an
	/// empty string, and then fires the POST.
	/// </summary>
	public void Serialize(object subsObj, object saveObj)
	{
		subsData = JsonWriter.Serialize(subsObj);

		if(saveObj == null)
			saveData = string.Empty;
		else
			saveData = saveObj.ToString();

		Debug.Log ("subsData : "+subsData + " || saveData: " + saveData);
		// Started by name so TimeOutHandler can stop it by name. StartCoroutine runs the body up
		// to its first yield at once, so the form captures the current subsData and saveData.
		StartCoroutine ("SetJSPParams");
	}
	
	/// <summary>
	/// Retry handler for the connection-error popups. The button index is ignored, and the step to
	/// resend is chosen from backState.
	/// </summary>
	public void RepeatServerCall(int val)
	{
		print("RepeatServerCall: "+backState + " " + val);

		MasterAudio.PlaySoundAndForget ("ButtonClick");

		// Only these five states resend a request. For any other state this switch does nothing,
		// and only the loading popup below is shown.
		switch(backState)
		{
		case BackEndCheckState.REGISTER:
			OnRegistrationButton(0);
			break;
		case BackEndCheckState.RETAKE_CONTROL:
			RetakeControl (0);
			break;
		case BackEndCheckState.VERIFY:
			VerificationButtonCallback(1);
			break;
		case BackEndCheckState.VERSION_IP_CHECK:
			CheckLocAndVer ();
			break;
		case BackEndCheckState.SUBSCRIPTION_CHECK:
			SubscriptionCheckButton(0);
			break;
		}
		
		GoodPopupManager.instance.ShowLoadingPopup ();
	}

	/// <summary>
	/// POSTs subsData and saveData as form fields, then parses a reply of the form "json|savedata".
	/// </summary>
	IEnumerator SetJSPParams()
	{
		WWWForm form = new WWWForm();
		form.AddField("subsData", subsData);
		form.AddField("saveData", saveData);
		
		WWW callUrl = new WWW(subsUrl,form);

		// The timeout runs alongside the request. Whichever finishes first stops the other.
		StartCoroutine("TimeOutHandler");

		yield return callUrl;

		// Reached only if the timeout has not already stopped this coroutine.
		StopCoroutine("TimeOutHandler");
		
		if(callUrl.isDone)
		{
			if(!string.IsNullOrEmpty(callUrl.error))
				ErrorCallBack(callUrl.error);
			else
			{
				Debug.Log ("RESP: "+callUrl.text.Trim());
				// For example, a reply of '{...}|abc' splits into the JSON status at index 0 and
				// the save string "abc" at index 1.
				string[] splitResponse = callUrl.text.Trim().Split('|');
				
				// A reply with no '|' only clears the loading popup. No handler and no error popup
				// run.
				if(splitResponse.Length < 2)
				{
					GoodPopupManager.instance.HideLoadingPopup();
				}
				else{
					ServerResponse sr = Deserialize<ServerResponse>(splitResponse[0]);
					SaveDataParams saveParams = null;

					serverSavedData = splitResponse[1];

					// Stores the server's save copy so LoadGameCallback can import it later if the
					// player chooses to load it.
					if(sr != null && sr.saveResStat == "1")
						PlayerPrefs.SetString(PrefsKeyNames.INITIAL_SAVED_DATA, serverSavedData);

					// A reply that failed to deserialize falls back to a local reward during a
					// mystery-box fetch. Any other step shows a retry popup.
					if(sr == null && backState == BackEndCheckState.MYSTERYBOX_FETCHDATA)
						ErrorCallBack(callUrl.text);
					else if(sr == null)
					{
						PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
						                                           "Connection error. Press button to try again.", 
						                                           "OKAY", 
						                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
					}
					else
						HandleResponse(sr, saveParams);
				}
			}
		}
	}

	/// <summary>
	/// Maps a request error to a retry popup. The tag added to the message, such as (500) or (408),
	/// comes from the first matching substring, checked in this order.
	/// </summary>
	void ErrorCallBack(string errorString)
	{
		print(errorString.ToString () + "       ERROR");
		// A mystery-box fetch never shows an error popup. It rolls a local reward so the opened
		// box still yields something.
		if(backState == BackEndCheckState.MYSTERYBOX_FETCHDATA)
		{
			GoodPopupManager.instance.HideLoadingPopup ();
			RollReward (false);
		}
		else
		{
			if(errorString.Contains("500"))
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
			                                           "Connection error. Press button to try again. (500)", 
			                                           "OKAY", 
			                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if(errorString.Contains("malformed"))
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again. (404MAL)", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if(errorString.Contains("couldn't connect to host"))
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
			                                           "Connection error. Press button to try again. (404)", 
			                                           "OKAY", 
			                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if(errorString.Contains("408 Request Timeout"))
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again. (408)", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if(errorString.Contains("JAVA.NET.CONNECTEXCEPTION"))
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again. (EXC)", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else
			{
				GoodPopupManager.instance.HideLoadingPopup ();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
			                                           "Connection error. Press button to try again.", 
			                                           "OKAY", 
			                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
		}
	}

	/// <summary>
	/// Button handler for the verification popup. Index 0 resends the code with a "4" request that
	/// has "1" as its last field, index 1 submits the typed code as a "7" request, and any other
	/// index clears the state and returns to registration.
	/// </summary>
	void VerificationButtonCallback(int val)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");
		
		if(val == 0)
		{
			GoodPopupManager.instance.ShowLoadingPopup();

			SubsDataParams  subsDataParams = new SubsDataParams();
			subsDataParams.SetValues(minInputVal, 
        		                     "4",
        		                     string.Empty,
        		                     "1");
			GoodPopupManager.instance.HideInput();
			Serialize(subsDataParams, null);
		}
		else if(val == 1)
		{	
			// Rejects the submission while the code field is empty or has never been filled in.
			if(verifCodeInput == string.Empty || verifCodeInput == null) 
			{
				GoodPopupManager.instance.ChangeInputPopupStatus("Please enter a valid Verification Code.");
				return;
			}

			if((verifCodeInput != null || verifCodeInput != string.Empty) &&
			   verifCodeToggle == true)
			{
				SubsDataParams  subsDataParams = new SubsDataParams();
				subsDataParams.SetValues(minInputVal, 
        		                         "7",
        		                         verifCodeInput,
        		                         string.Empty);
				
				GoodPopupManager.instance.ShowLoadingPopup();
				Serialize(subsDataParams, null);
			}
			else if(verifCodeToggle == false)
				GoodPopupManager.instance.ChangeInputPopupStatus ("Please agree on the terms and conditions.");
		}
		else
		{
			// Clears the status text and the stored number before showing the registration popup
			// again.
			GoodPopupManager.instance.ChangeInputPopupStatus(string.Empty);
			GoodPopupManager.instance.HideInput();
			minInputVal = string.Empty;
			InitiatePopup();
		}
	}

	/// <summary>
	/// Text-field callback. It keeps the code until the submit button reads it.
	/// </summary>
	void VerificationInputCallback(string val)
	{
		verifCodeInput = val;
	}

	void VerificationToggleCallback(bool val)
	{
		verifCodeToggle = val;
	}

	/// <summary>
	/// Retry and OK handler that reruns the subscription check, including the unlocked-level gate.
	/// </summary>
	void SubscriptionCheckButton(int val)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");

		SubCheck();
	}

	/// <summary>
	/// Sends an "8" request for the stored number. A success reply for "8" reopens registration.
	/// </summary>
	void RetakeControl(int val)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");

		SubsDataParams  subsDataParams = new SubsDataParams();
		subsDataParams.SetValues(minInputVal, 
			                     "8",
			                     string.Empty,
			                     string.Empty);
		Serialize(subsDataParams, null);
		GoodPopupManager.instance.ShowLoadingPopup();
	}

	/// <summary>
	/// Routes a parsed reply by its transType. These are the same codes that the request builders
	/// pass as SetValues' second argument. The sdp argument is not read here.
	/// </summary>
	void HandleResponse (ServerResponse sr, SaveDataParams sdp)
	{
		switch(sr.transType)
		{
		// Reply to registration or resend. "1" opens the verification popup, a status containing
		// "supported" reopens registration with an invalid-number message, and anything else
		// offers a retry.
		case "4":
			if(sr.subsResStat == "1")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				GoodPopupManager.instance.HidePopup();

				GoodPopupManager.instance.ChangeInputPopupStatus(string.Empty);
				GoodPopupManager.instance.ShowVerificationPopup(
					"DID YOU RECEIVE THE VERIFICATION CODE?",
					"RESEND CODE",
					"SUBMIT",
					VerificationButtonCallback,
					"Enter  Verification  Code",
					string.Empty,
					VerificationInputCallback,
					"terms and conditions",
					VerificationToggleCallback,
				   	new List <PopupDecors>() {PopupDecors.Overlay,
												PopupDecors.Left,
												PopupDecors.Right});
				// From here a retry resends the verification code submission.
				backState = BackEndCheckState.VERIFY;
			}
			else if (sr.subsResStat.Contains("supported"))
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowRegistration(OnRegistrationButton, OnRegistrationInput);
				GoodPopupManager.instance.ChangeInputPopupStatus("INVALID MOBILE NUMBER");
			}
			else
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again.", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			break;
		// Reply to a code submission.
		case "7":
			if (sr.subsResStat == "1")
			{
				GoodPopupManager.instance.HideInput();
				GoodPopupManager.instance.ShowLoadingPopup();

				SubsDataParams  subsDataParams = new SubsDataParams();
				subsDataParams.SetValues(minInputVal, 
        		                         "3",
        		                         string.Empty,
        		                         string.Empty);

				// The number is stored, and the subscription check sent, only when no number is
				// stored yet. The stored key is what later lets SubCheck skip registration.
				if(!PlayerPrefs.HasKey(PrefsKeyNames.MOBILE_ID_NO))
				{
					PlayerPrefs.SetString(PrefsKeyNames.MOBILE_ID_NO, minInputVal);
					Serialize(subsDataParams, PlayerData.Export());
					backState = BackEndCheckState.SUBSCRIPTION_CHECK;
				}
			}
			else if(sr.subsResStat == "Multiple login")
			{
				// A retry now sends the "8" request through RetakeControl.
				backState = BackEndCheckState.RETAKE_CONTROL;

				GoodPopupManager.instance.HideInput();
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("Multiple Login", 
			                                           "PRESS OKAY BUTTON TO RETAKE CONTROL.", 
			                                           "OKAY", 
			                                           RetakeControl, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if (sr.subsResStat == "Invalid code")
			{
				// Keeps the verification popup open with an error message, so the player can type
				// the code again.
				GoodPopupManager.instance.ChangeInputPopupStatus("INVALID CODE");
				GoodPopupManager.instance.HideLoadingPopup();
				backState = BackEndCheckState.VERIFY;
			}
			else
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again.", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			break;
		// Reply to the "8" request sent by RetakeControl or Unsubscribe.
		case "8":
			if(sr.subsResStat == "1")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				InitiatePopup();
			}
			else
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
				                                           "Connection error. Press button to try again.", 
				                                           "OKAY", 
				                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			break;
		// Reply to a subscription check. Status "2" and "4" show prompts whose button reruns
		// SubCheck, and "3" grants the daily gems.
		case "3":
			 
			if(sr.subsResStat == "Multiple login")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				// The load-save prompt is offered only until SHOWN_LOAD_POPUP has been set. That
				// key is written here when the server has no save, and by LoadGameCallback for
				// either answer.
				if(sr.saveResStat == "1" && !PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_LOAD_POPUP))
				{
					PopupCore.instance.ShowGeneric2ButtonPopup ("Multiple Device Login Detected!",
					                                            "Do you want to load your saved game from the other device or continue with this new save file? " ,
					                                            "YES","NO",
					                                            LoadGameCallback, new List <PopupDecors>() {PopupDecors.Overlay});
				}
				else if(sr.saveResStat == "0" && !PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_LOAD_POPUP))
				{
					PlayerPrefs.SetInt(PrefsKeyNames.SHOWN_LOAD_POPUP, 1);
				}
			}
			else if (sr.subsResStat == "2")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("SUBSCRIBE", 
			                                           "Text VOLTESV to 2600 now to get a chance to win cool prizes!", 
			                                           "OKAY", 
			                                           SubscriptionCheckButton, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			else if (sr.subsResStat == "3")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				// An empty gemReward counts as zero. For example, "5" adds five gems below.
				dailyGemRewardCnt = int.Parse(sr.gemReward == string.Empty ? "0" : sr.gemReward);

				backState = BackEndCheckState.SUBSCRIPTION_OKAY;
				if(sr.saveResStat == "1" && !PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_LOAD_POPUP))
				{
					PopupCore.instance.ShowGeneric2ButtonPopup ("Saved Data Found",
					                                            "Do you want to load your saved game or continue with this new save file? " ,
					                                            "YES","NO",
					                                            LoadGameCallback, new List <PopupDecors>() {PopupDecors.Overlay});
					// Returns before the gems are granted. Answering YES resends a "3" request,
					// and its reply comes back through this branch to add them.
					return;
				}
				else if(sr.saveResStat == "0" && !PlayerPrefs.HasKey(PrefsKeyNames.SHOWN_LOAD_POPUP))
				{
					PlayerPrefs.SetInt(PrefsKeyNames.SHOWN_LOAD_POPUP, 1);
				}

				if(dailyGemRewardCnt != 0)
				{
					PlayerData.Gems += dailyGemRewardCnt;
					PlayerData.Save();

					// When the startup region check led here, initSubCheckDone is true, so gems
					// are added without this popup and the count stays nonzero.
					if(!initSubCheckDone)
					{
						PopupCore.instance.ShowGeneric1ButtonPopup("Congratulations!!!", 
									                               "You have received "+Instance.dailyGemRewardCnt+ " GEMS. Thank you for subscribing.", 
			                                          				 "AWESOME", 
			                                           				 CollectGemReward, new List <PopupDecors>() {PopupDecors.Overlay});
						dailyGemRewardCnt = 0;
					}
				}
				else if(GoodPopupManager.instance.HasActivePopup){}
			}
			else if(sr.subsResStat == "4")
			{
				GoodPopupManager.instance.HideLoadingPopup();
				PopupCore.instance.ShowGeneric1ButtonPopup("INSUFFICIENT LOAD", 
			                                           "You have insufficient load. Reload to continue playing, thanks.", 
			                                           "OKAY", 
			                                           SubscriptionCheckButton, new List <PopupDecors>() {PopupDecors.Overlay});
			}
			break;
		// Reply to a mystery-box fetch. Status "4" rolls the real-world reward, and "0", "1" and
		// "Multiple login" roll a local one.
		case "1":
			GoodPopupManager.instance.HideLoadingPopup();

			if (sr.subsResStat == "0")
			{
				RollReward(false);
			}
			else if (sr.subsResStat == "1")
			{
				RollReward(false);
			}
			else if (sr.subsResStat == "4")
			{RollReward(true);}
			else if(sr.subsResStat == "Multiple login")
			{
				RollReward(false);
			}

			break;
		// "1" returns to registration. Any other status shows a popup whose button closes all
		// popups.
		case "1995":
			GoodPopupManager.instance.HideLoadingPopup();

			if(sr.subsResStat == "1")
				InitiatePopup();
			else
				PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
			                                           "Clear data error.", 
			                                           "OKAY", 
			                                           ClosePopups, new List <PopupDecors>() {PopupDecors.Overlay});
			break;
		}
	}

	/// <summary>
	/// Answer to the load-save prompt. Index 0 imports the server save stored in PlayerPrefs, saves
	/// it locally and resends the subscription check with that data.
	/// </summary>
	public void LoadGameCallback(int i)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");

		if(i == 0)
		{
			print("PlayerPrefs.GetString(PrefsKeyNames.INITIAL_SAVED_DATA): " + PlayerPrefs.GetString(PrefsKeyNames.INITIAL_SAVED_DATA));
			PlayerData.Import(PlayerPrefs.GetString(PrefsKeyNames.INITIAL_SAVED_DATA));
			PlayerData.Save();
			GoodPopupManager.instance.ShowLoadingPopup();

			SubsDataParams  subsDataParams = new SubsDataParams();
			subsDataParams.SetValues(PlayerPrefs.GetString(PrefsKeyNames.MOBILE_ID_NO), 
        		                     "3",
        		                     string.Empty,
        		                     string.Empty);

			// Sends the imported save back as the save payload instead of a fresh export.
			Serialize(subsDataParams, PlayerPrefs.GetString(PrefsKeyNames.INITIAL_SAVED_DATA));
		}
		else
		{
			print ("NO");
		}
		// Set for both answers so the prompt is not offered again.
		PlayerPrefs.SetInt(PrefsKeyNames.SHOWN_LOAD_POPUP, 1);
	}

	void ClosePopups(int val)
	{
		print ("ClosePopups");
		GoodPopupManager.instance.HideLoadingPopup();
		PopupCore.instance.HidePopup();
		GoodPopupManager.instance.HideInput();
	}

	/// <summary>
	/// Wraps the JSON reader. A parse failure shows a server-error popup and returns the default
	/// value, null for class types, which SetJSPParams checks for.
	/// </summary>
	public T Deserialize<T>(string val)
	{
		try
		{
			T data = JsonReader.Deserialize<T>(val);
			return data;
		}
		catch(Exception ex)
		{
			PopupCore.instance.ShowGeneric1ButtonPopup("Server Error", 
			                                           "Server error. Press OKAY button to try again.", 
			                                           "OKAY", 
			                                           RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
			return default(T);
		}
	}

	/// <summary>
	/// Resets backState to REGISTER, so a retry from here resends the registration request.
	/// </summary>
	public void InitiatePopup()
	{
		backState = BackEndCheckState.REGISTER;
		GoodPopupManager.instance.ChangeInputPopupStatus(string.Empty);
		PopupCore.instance.ShowRegistration(OnRegistrationButton, OnRegistrationInput);
	}

	void OnRegistrationInput (string value)
	{
		minInputVal = value;
	}

	/// <summary>
	/// Sends a "4" request, with "0" as its last field, only for an 11-character number. Any other
	/// length leaves the popup open with a prompt.
	/// </summary>
	void OnRegistrationButton (int buttonIndex)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");

		if(minInputVal.Length == 11 && minInputVal != null)
		{		
			GoodPopupManager.instance.ChangeInputPopupStatus(string.Empty);

			GoodPopupManager.instance.HideInput();
			GoodPopupManager.instance.ShowLoadingPopup();
			SubsDataParams  subsDataParams = new SubsDataParams();
			subsDataParams.SetValues(minInputVal, 
			                         "4",
			                         string.Empty,
			                         "0");
			Serialize(subsDataParams, null);
		}
		else
		{
			GoodPopupManager.instance.ChangeInputPopupStatus ("Enter a valid Mobile Number.");
		}
	}

	/// <summary>
	/// Sends an "8" request for the given number. Its reply is handled in the same "8" case as
	/// RetakeControl.
	/// </summary>
	public void Unsubscribe(string minValue)
	{
		SubsDataParams  subsDataParams = new SubsDataParams();
		subsDataParams.SetValues(minValue, 
			                     "8",
			                     string.Empty,
			                     string.Empty);

		Serialize(subsDataParams, null);

		GoodPopupManager.instance.HideInput();
		GoodPopupManager.instance.ShowLoadingPopup();
	}

	/// <summary>
	/// Waits timeOutDuration seconds and then stops the POST coroutine by name. During a
	/// mystery-box fetch it falls back to a local reward, and otherwise it offers a retry.
	/// </summary>
	IEnumerator TimeOutHandler()
	{
		print("TimeOutHandler");
		yield return new WaitForSeconds(timeOutDuration);
		print("TimeOutHandler DELAY");

		StopCoroutine("SetJSPParams");
		if(backState == BackEndCheckState.MYSTERYBOX_FETCHDATA)
		{
			ErrorCallBack("Request Timeout");
			yield break;
		}
		GoodPopupManager.instance.HideLoadingPopup();
		PopupCore.instance.ShowGeneric1ButtonPopup("Connection Error", 
	                                           "Connection error. Press button to try again.", 
	                                           "OKAY", 
		                                       RepeatServerCall, new List <PopupDecors>() {PopupDecors.Overlay});
	}

	public void CollectGemReward(int i)
	{}

	/// <summary>
	/// Counts configuration entries whose name contains "Level" and that are unlocked, then
	/// subtracts one. For example, five such entries give 4, and none gives -1. The result is also
	/// stored in unlockedLevels.
	/// </summary>
	public int CheckUnlockLevelsCount()
	{
		unlockedLevels = 0;
		for(int i = 0; i < MadLevel.activeConfiguration.levels.Count; i++)
		{
			if(MadLevel.activeConfiguration.GetLevel(i).name.Contains("Level") && 
			   !MadLevelProfile.IsLocked(MadLevel.activeConfiguration.GetLevel(i).name))
			{
				print ("MadLevel.activeConfiguration.GetLevel(i).name: "+ MadLevel.activeConfiguration.GetLevel(i).name);
				unlockedLevels++;
			}
		}
		unlockedLevels -= 1;
		print (unlockedLevels);
		return unlockedLevels;
	}

	/// <summary>
	/// Opens the terms page in the browser.
	/// </summary>
	public void TermsAndConditionsPressed()
	{
		Application.OpenURL("http://solretec.com");
	}

	/// <summary>
	/// Shows or hides every button on the current popup. The mystery box is hidden after a press
	/// and shown again by the next InitiateMysteryBox.
	/// </summary>
	void SetMysButtonState(bool isEnable)
	{
		for(int i = 0; i < GoodPopupManager.instance.currentPopup.Buttons.Count; i++)
			GoodPopupManager.instance.currentPopup.Buttons[i].gameObject.SetActive(isEnable);
	}

	/// <summary>
	/// Coroutine that waits half a second, shows the mystery-box popup and its looping sound,
	/// resets the MysteryBox world variable to 0, and re-enables the box button.
	/// </summary>
	public IEnumerator InitiateMysteryBox()
	{
		yield return new WaitForSeconds(0.50f);
		GoodPopupManager.instance.ShowMysteryBoxPopup("Congratulations!  You  have  won  a  mystery  reward!", 
		                                                "Tap to open!", 
		                                                OnPressMysteryBoxCallback);
		GoodPopupManager.instance.ChangeInputPopupStatus(string.Empty);
		MasterAudio.PlaySoundAndForget ("MysteryBoxLoop");

		WorldVariableTracker.GetWorldVariable("MysteryBox").SetIntValueIfAllowed(0);
		SetMysButtonState(true);
		GoodPopupManager.instance.MysteryBoxPlayAnim ("InitiateMysBoxAnim");
		StopCoroutine ("InitiateMysteryBox");
	}

	/// <summary>
	/// Opening the box needs the cached unlockedLevels of at least 4 and a stored mobile number to
	/// ask the server. Otherwise a reward is rolled locally.
	/// </summary>
	public void OnPressMysteryBoxCallback(int i)
	{
		MasterAudio.PlaySoundAndForget ("ButtonClick");

		print ("unlockedLevels: " + unlockedLevels + " PlayerPrefs.GetInt (\"USER_IN_PH\"): " + PlayerPrefs.GetInt ("USER_IN_PH"));

		if(unlockedLevels < 4 || !PlayerPrefs.HasKey(PrefsKeyNames.MOBILE_ID_NO))
		{
			print ("------------OnPressMysteryBoxCallback");
			RollReward (false);
		}
		else
		{
			// Set before the request so every failure path sees this state and rolls a local
			// reward instead of showing a retry popup.
			backState = BackEndCheckState.MYSTERYBOX_FETCHDATA;
			GoodPopupManager.instance.ShowLoadingPopup ();

			SubsDataParams  subsDataParams = new SubsDataParams();
			subsDataParams.SetValues(PlayerPrefs.GetString(PrefsKeyNames.MOBILE_ID_NO), 
        		                     "1",
        		                     string.Empty,
        		                     string.Empty);
			Serialize(subsDataParams, PlayerData.Export());
		}

		SetMysButtonState (false);
	}


	/// <summary>
	/// Picks the reward and plays the open and reward animations, delayed by 0.5 and 1.0 seconds.
	/// </summary>
	public void RollReward(bool isRealWorld)
	{
		if(!isRealWorld)
		{
			// The integer Range excludes its maximum, so the values are 0 to 9. Value 0 gives 100
			// coins (1 in 10), 1–2 give one gem (2 in 10), and 3–9 give 25 coins (7 in 10).
			randomNumber = UnityEngine.Random.Range(0, 10);
			print ("randomNumber: " + randomNumber);

			if(randomNumber == 0)             //10%
			{
				itemReward = ItemReward.COINS_CNT100;
				PlayerPrefs.SetInt(PrefsKeyNames.GOT_GOOD_REWARD,1);
			}
			else if(randomNumber >= 1 && randomNumber <= 2)//20%
				itemReward = ItemReward.GEMS_CNT1;
			else if(randomNumber >= 3 && randomNumber <= 9)  //70%
				itemReward = ItemReward.COINS_CNT25;
		}
		else if(isRealWorld)
		{
			// Chosen only when HandleResponse receives status "4" for a mystery-box fetch. Like
			// the 100-coin roll, it sets the GOT_GOOD_REWARD flag.
			itemReward = ItemReward.REAL_WORLD;
			PlayerPrefs.SetInt(PrefsKeyNames.GOT_GOOD_REWARD,1);
		}

		MasterAudio.StopBus ("MysteryBoxLoopBus");
		MasterAudio.PlaySoundAndForget ("MysteryBoxOpen");
		GoodPopupManager.instance.MysteryBoxPlayAnim ("PlayOpenAnim", 0.5f);
		GoodPopupManager.instance.MysteryBoxPlayAnim ("PlayRewardAnim", 1.0f);
	}

	/// <summary>
	/// Startup check. A retry in VERSION_IP_CHECK state calls this method again.
	/// </summary>
	public void CheckLocAndVer()
	{
		backState = BackEndCheckState.VERSION_IP_CHECK;
		GoodPopupManager.instance.ShowLoadingPopup ();
		StartCoroutine("CallCheckJSP");
	}

	/// <summary>
	/// GETs the checker URL. The reply's first '|' field is the region and the second is the
	/// version string.
	/// </summary>
	IEnumerator CallCheckJSP()
	{
		WWW www = new WWW(ipCheckUrl);
		yield return www;
		string[] splitResponse = www.text.Trim().Split('|');
		GoodPopupManager.instance.HideLoadingPopup ();

		if(www.isDone)
		{
			if(!string.IsNullOrEmpty(www.error))
				ErrorCallBack(www.error);
			else if(splitResponse.Length < 2)
				ErrorCallBack(www.text);
			else
			{
				// The version is compared as an exact string against the inspector's
				// versionNumber. On a mismatch the message's completion opens the store page and
				// reloads the title scene.
				if(splitResponse[1] != versionNumber)
				{
					print("gameversion");
					AndroidMessage msg = AndroidMessage.Create ("Game Outdated", "Please update the game to continue playing.");
					msg.OnComplete += CallGooglePlay;
					yield break;
				}
				else if(PlayerPrefs.HasKey(PrefsKeyNames.USER_IN_PH) && PlayerPrefs.GetInt(PrefsKeyNames.USER_IN_PH) == 1)
				{
					// Only this branch, taken when the region was stored earlier as 1, reaches
					// SubCheck. On a first run the region is only stored here, and the
					// subscription check waits for a later launch or another caller.
					initSubCheckDone = true;

					if(IsSubsActivated)
						SubCheck();
					yield break;
				}

				else if(!PlayerPrefs.HasKey(PrefsKeyNames.USER_IN_PH))
				{
					// The region is recorded once, on the first successful reply. Later launches
					// reuse the stored value.
					if(splitResponse[0] == "Philippines")
						PlayerPrefs.SetInt(PrefsKeyNames.USER_IN_PH, 1);
					else
						PlayerPrefs.SetInt(PrefsKeyNames.USER_IN_PH, 0);
				}
			}
		}
		print (PlayerPrefs.GetInt(PrefsKeyNames.USER_IN_PH));
		StopCoroutine ("CallCheckJSP");
	}

	/// <summary>
	/// Opens the store listing and then loads TitleScene.
	/// </summary>
	public void CallGooglePlay()
	{
		Application.OpenURL("market://details?id=com.Lantevia.voltesV");
		Application.LoadLevel("TitleScene");
	}
}
