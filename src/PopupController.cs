/*
 * Test harness for the popup system: its methods open sample generic, continue, registration and
 * verification popups through PopupCore and log the callbacks. On a registration button press, an
 * 11-character input hides the input popup and opens verification. Start spawns a
 * BackendController prefab, which the last button method looks up to start its InitiateMysteryBox
 * coroutine.
 */
using UnityEngine;
using Elnovex;
using System.Collections.Generic;

using EasyEditor;

public class PopupController : MonoBehaviour {
    
    /// <summary>
    /// Holds the last value reported by the registration input, and stays null until the first
    /// input callback.
    /// </summary>
    string minInputVal;    

	// Use this for initialization
	void Start () {        
        CreateStaticClass.InstanstiatePrefab("BackendController");
    }

    // Update is called once per frame
    void Update () {
	}


    #region Prototype Codes
    public void OnClickPopupErrorGeneric()
    {
        PopupCore.instance.ShowGenericError("no more tickets", "ok");
    }

    public void OnClickGeneric1Button()
    {
        PopupCore.instance.ShowGeneric1ButtonPopup("Title-Generic-1", "This is a generic 1 button popup.", "Ok", OnClickGeneric1);
    }

    public void OnClickGeneric2Button()
    {
        PopupCore.instance.ShowGeneric2ButtonPopup("Title-Generic-2", "This is a generic 2 button popup", "Ok1", "Ok2", OnClickGeneric2);
    }

    public void OnEndContinueLevel(UnityEngine.Events.UnityAction<int> callback)
    {
        PopupCore.instance.ShowGeneric2ButtonPopup("Continue?", "Do you want to use a heart to revive", "Yes","No", callback, new List<PopupDecors>(){PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top});
    }

    private void OnClickGeneric1(int buttonIndex)
    {

    }

    private void OnClickGeneric2(int buttonIndex)
    {

    }


    /// <summary>
    /// Logs the pressed index of the continue popup.
    /// </summary>
    [Inspector]
    public void ShowContinue()
    {
        PopupCore.instance.ShowContinuePopup(OnButtonCallback);
    }

    private void OnButtonCallback(int idx)
    {
        Debug.Log("button-pressed: " + idx);
    }

    /// <summary>
    /// Index 0 logs yes and index 1 logs no; any other index does nothing.
    /// </summary>
    private void OnClickContinue(int buttonIndex)
    {
        if (buttonIndex == 0) //yes
        {
            print("yes");
        }
        else if (buttonIndex == 1) //no
        {
            print("No");
        }
    }

    public void OnClickPopupInputGeneric()
    {
    }

    public void OnClickPopupConfirmationGeneric()
    {
    }

    public void OnClickPopupVerification()
    {
        PopupCore.instance.ShowVerification(OnVerificationButton, OnVerificationInput, OnVerificationToggle);
    }

    public void OnClickPopupRegistration()
    {
        PopupCore.instance.ShowRegistration(OnRegistrationButton, OnRegistrationInput);
        ElnovexSingleton<GoodPopupManager>.instance.ChangeInputPopupStatus(string.Empty);
    }

    private void OnRegistrationInput(string value)
    {
        Debug.Log("input: " + value);
        minInputVal = value;

    }

    private void OnRegistrationButton(int buttonIndex)
    {
        Debug.Log("button: " + buttonIndex);

        // Only the length is checked, so any 11-character value passes, such as an 11-digit
        // number. Null or any other length sets the "Invalid Input" status and does not hide the
        // popup.
        if (minInputVal != null && minInputVal.Length == 11)
        {
            ElnovexSingleton<GoodPopupManager>.instance.HideInput();
            OnClickPopupVerification();
        }
        else
        {
            
                ElnovexSingleton<GoodPopupManager>.instance.ChangeInputPopupStatus("Invalid Input");
            
        }
    }

    void OnEnable()
    {
    }

    private void OnVerificationInput(string value)
    {
        Debug.Log("input: " + value);
        // Any submitted verification input sets the status text without checking the value.
        ElnovexSingleton<GoodPopupManager>.instance.ChangeInputPopupStatus("button-pressed");
    }

    private void OnVerificationButton(int buttonIndex)
    {
        Debug.Log("button: " + buttonIndex);
        ElnovexSingleton<GoodPopupManager>.instance.HideInput();
    }

    private void OnVerificationToggle(bool toggle)
    {
        Debug.Log("toggle: " + toggle);
    }
    #endregion

    #region new buttons
    public void OnButtonClickTemp()
    {
        // The coroutine is started on the backend object by name, so it runs under that object's
        // lifetime rather than this one's.
        BackendController backEnd = FindObjectOfType<BackendController>();
        backEnd.StartCoroutine("InitiateMysteryBox");
    }
    #endregion
}
