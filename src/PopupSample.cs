/*
 * Sample buttons for trying popups by hand. Each public method opens one popup through PopupCore,
 * often followed by fixed dialog text, and the private handlers only log or forward to
 * GoodPopupManager. The rate-us sample also shows the loading popup and hides it five seconds
 * later. The scenario methods mirror those in PopupCore but with their own casing and dialog text.
 */
using UnityEngine;
using System.Collections.Generic;
using Elnovex;

public class PopupSample : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
                
    }

    // Update is called once per frame
    void Update () {
	}


    #region Prototype Codes
    /// <summary>
    /// Uses the two-argument overload, so presses go to PopupCore's own callback, which takes no
    /// action.
    /// </summary>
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
        PopupCore.instance.ShowDialog("sadsadsadsadsadsadsadsadasdasdasdadsadasdsadsadsadas");
    }

    public void OnClickRateUs()
    {
        PopupCore.instance.ShowRateUs(OnClickGeneric2);
        PopupCore.instance.ShowDialog("sadsadsadsadsadsadsadsadasdasdasdadsadasdsadsadsadas");

        ElnovexSingleton<GoodPopupManager>.instance.ShowLoadingPopup();
        // Invoke finds the method by name and counts scaled time, so renaming HideLoadingPopup
        // breaks this call silently. With timeScale at 0, the loading popup stays until time
        // resumes.
        Invoke("HideLoadingPopup", 5.0f);
    }

    void HideLoadingPopup()
    {
        ElnovexSingleton<GoodPopupManager>.instance.HideLoadingPopup();
    }

    /// <summary>
    /// Reuses the two-button popup with the continue decors, and its presses go to OnClickGeneric2.
    /// </summary>
    public void OnClickGeneric3Button()
    {
        PopupCore.instance.ShowGeneric2ButtonPopup("Continue?", "Granny Wisdom sayings!", "Yes", "No", OnClickGeneric2, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });


    }


    /// <summary>
    /// Same continue popup as PopupCore.OnEndContinueLevel, with mixed-case button texts.
    /// </summary>
    public void OnEndContinueLevel(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        PopupCore.instance.ShowGeneric2ButtonPopup("Continue?",
            "Do you want to use a heart to revive?", "Yes",
            "No", callback,
            new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });
        PopupCore.instance.ShowDialog("LALALALALALALALALALA");
    }

    public void OnEndLevel(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        PopupCore.instance.ShowSingleButtonPopup("Game Over!",
            "Home",
            callback, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });
        PopupCore.instance.ShowDialog(dialogValue);
    }

    /// <summary>
    /// Level-up popup with all four decors, followed by the given dialog line.
    /// </summary>
    public void OnLevelUp(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        PopupCore.instance.ShowLevelupdatePopup(
        callback, new List<PopupDecors>() {
            PopupDecors.Overlay,
            PopupDecors.Left,
            PopupDecors.Right,
            PopupDecors.Top });
        PopupCore.instance.ShowDialog(dialogValue);
    }

    public void OnClickedStart(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        PopupCore.instance.showStartButtonPopup("Play",
           callback, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right, PopupDecors.Top });
        PopupCore.instance.ShowDialog("WAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
    }

    private void OnClickGeneric1(int buttonIndex)
    {

    }

    private void OnClickGeneric2(int buttonIndex)
    {

    }

    public void OnClickPopupInputGeneric()
    {
        
    }

    public void OnClickPopupConfirmationGeneric()
    {
        
    }

    /// <summary>
    /// Verification popup with fixed texts; the three handlers below receive its button, input and
    /// toggle events.
    /// </summary>
    public void OnClickPopupVerification()
    {
        PopupCore.instance.ShowVerification(OnVerificationButton, OnVerificationInput, OnVerificationToggle);
    }

    public void OnClickPopupRegistration()
    {
        PopupCore.instance.ShowRegistration(OnRegistrationButton, OnRegistrationInput);
    }

    /// <summary>
    /// Same game-over popup as OnEndLevel, but with fixed dialog text instead of a parameter.
    /// </summary>
    public void OnTestEndLevel(UnityEngine.Events.UnityAction<int> callback)
    {
        PopupCore.instance.ShowSingleButtonPopup("Game Over!",
            "Home",
            callback, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });
        PopupCore.instance.ShowDialog("sadsadsadsadsadsadsadsadasdasdasdadsadasdsadsadsadas");
    }

    /// <summary>
    /// Any submitted value is accepted: the status is set and the input popup hidden without the
    /// 11-character check used in PopupController.
    /// </summary>
    private void OnRegistrationInput(string value)
    {
        Debug.Log("input: " + value);
        ElnovexSingleton<GoodPopupManager>.instance.ChangeInputPopupStatus("button-pressed");
        ElnovexSingleton<GoodPopupManager>.instance.HideInput();
    }

    private void OnRegistrationButton(int buttonIndex)
    {
        Debug.Log("button: " + buttonIndex);
    }

    private void OnVerificationInput(string value)
    {
        Debug.Log("input: " + value);
        // Sets the status text but leaves the verification popup open.
        ElnovexSingleton<GoodPopupManager>.instance.ChangeInputPopupStatus("button-pressed");
    }

    /// <summary>
    /// Any button press hides the input popup, whatever its index.
    /// </summary>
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
}
