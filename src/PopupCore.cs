/*
 * Facade over the GoodPopupManager singleton. Each Show method picks a popup key such as
 * "Generic-2Button" or "error-popup", fills the title, body and button texts, and forwards the
 * caller's callback with a list of PopupDecors. The scenario methods at the end pair a popup with
 * a dialog line through ShowDialog. PopupCore itself is found through its own static instance,
 * apart from the manager's singleton lookup.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using Elnovex;

/// <summary>
/// Pairs a string key with a callback that takes a button index.
/// </summary>
public struct StringUnityActionInt
{
    public string key;
    public UnityEngine.Events.UnityAction<int> action;
}

public class PopupCore : MonoBehaviour
{

    /// <summary>
    /// Kept separately from ElnovexSingleton, so PopupCore is found on its own and can be null when
    /// none exists in the scene.
    /// </summary>
    private static PopupCore _instance;

    /// <summary>
    /// Retries the scene search on every read for as long as no PopupCore exists.
    /// </summary>
    public static PopupCore instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PopupCore>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The first PopupCore to wake claims the instance. Later ones are kept but never become the
    /// instance, and no duplicate error is logged as in ElnovexSingleton.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    /// <summary>
    /// Relies on a GoodPopupManager being in the scene; otherwise ElnovexSingleton logs an error
    /// and returns null.
    /// </summary>
    public bool HasActivePopup
    {
        get
        {
            return ElnovexSingleton<GoodPopupManager>.instance.HasActivePopup;
        }
    }

    /// <summary>
    /// Supplies OnGenericError, which takes no action for any index, so the caller gets no
    /// notification of the press.
    /// </summary>
    public void ShowGenericError(string body, string buttonText)
    {
        ShowGenericError(body, buttonText, OnGenericError);
    }

    private void OnGenericError(int buttonIndex)
    {
        if (buttonIndex == 0)
        {
        }
    }

    public void HidePopup()
    {
        ElnovexSingleton<GoodPopupManager>.instance.HidePopup();
    }

    public void ShowDialog(string dialog)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowDialog(dialog);
    }

    public void HideDialog()
    {
        ElnovexSingleton<GoodPopupManager>.instance.HideDialog();
    }

    #region Create Reusable Popup Methods
    /// <summary>
    /// Start popup with only its button text set; the title and body are passed empty.
    /// </summary>
    public void showStartButtonPopup(string button1Text, UnityEngine.Events.UnityAction<int> buttonCallback, List<PopupDecors> decors = null)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("generic-StartPopup",
            string.Empty,
            string.Empty,
            button1Text,
            buttonCallback, decors);
    }

    public void ShowSingleButtonPopup(string title, string button1Text, UnityEngine.Events.UnityAction<int> buttonCallback, List<PopupDecors> decors = null)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("SingleButtonPopUp",
            title,
            string.Empty,
            button1Text,
            buttonCallback, decors);
    }

    /// <summary>
    /// All three texts are passed empty, so only the callback and decors vary.
    /// </summary>
    public void ShowLevelupdatePopup( UnityEngine.Events.UnityAction<int> buttonCallback, List<PopupDecors> decors = null)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("generic-levelupdatePopup",
            string.Empty,
            string.Empty,
            string.Empty,
            buttonCallback, decors);
    }

    public void ShowGeneric1ButtonPopup(string title, string body, string button1Text, UnityEngine.Events.UnityAction<int> buttonCallback, List<PopupDecors> decors = null)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("Generic-1Button",
            title,
            body,
            button1Text,
            buttonCallback, decors);
    }

    /// <summary>
    /// Calls the manager overload that takes two button texts, and the single callback gets the
    /// index of whichever button was pressed.
    /// </summary>
    public void ShowGeneric2ButtonPopup(string title, string body, string button1Text, string button2Text, UnityEngine.Events.UnityAction<int> buttonCallback, List<PopupDecors> decors = null)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("Generic-2Button",
            title,
            body,
            button1Text,
            button2Text,
            buttonCallback, decors);
    }

    /// <summary>
    /// Only a key and a callback are passed, with no texts or decors.
    /// </summary>
    public void ShowContinuePopup(UnityEngine.Events.UnityAction<int> buttonCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("Continue-Popup",
            buttonCallback);
    }

    /// <summary>
    /// Forwards the text and duration to the notification popup keyed "Instruction-Notif".
    /// </summary>
    public void ShowInstructionNotification(string text, float duration)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowNotificationPopup("Instruction-Notif",
            text,
            duration,
            string.Empty);
    }

    public void ShowResultsPopup(UnityEngine.Events.UnityAction<int> buttonCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("Results-Popup",
            buttonCallback);
    }

    //Old Methods
    public void ShowGenericError(string body, string buttonText, UnityEngine.Events.UnityAction<int> buttonCallback)
    {
        // Every error popup uses the fixed title here and the Top and Overlay decors; only the
        // body, button text and callback vary.
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("error-popup",
            "Nako Po!",
            body,
            buttonText,
            buttonCallback, new List<PopupDecors>(){PopupDecors.Top,PopupDecors.Overlay});
    }

    /// <summary>
    /// Registration popup with a fixed title, prompt and Overlay decor. buttonCallback receives the
    /// pressed index and inputCallback receives a string.
    /// </summary>
    public void ShowRegistration(UnityEngine.Events.UnityAction<int> buttonCallback, UnityEngine.Events.UnityAction<string> inputCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowRegistrationPopup("REGISTER NOW AND GET A BONUS GIFT!",
            string.Empty,
            buttonCallback,
            "Enter   Mobile   Number",
            string.Empty,
            inputCallback, new List<PopupDecors>(){ PopupDecors.Overlay });
    }

    /// <summary>
    /// This fixed-text variant calls the manager directly rather than the overload below, and both
    /// use the Overlay, Left and Right decors.
    /// </summary>
    public void ShowVerification(UnityEngine.Events.UnityAction<int> buttonCallback, UnityEngine.Events.UnityAction<string> inputCallback, UnityEngine.Events.UnityAction<bool> toggleCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowVerificationPopup("Did you receive a verification code?",
        "Resend Code",
        "Submit",
        buttonCallback,
        "Enter   Verification   Code",
        string.Empty,
        inputCallback,
        "terms and conditions",
        toggleCallback, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right });
    }

    /// <summary>
    /// The caller supplies every text, but the decor list is fixed.
    /// </summary>
    public void ShowVerification(string body, string button1, string button2, UnityEngine.Events.UnityAction<int> buttonCallback, string prompt, string defaultInput, UnityEngine.Events.UnityAction<string> inputCallback, string toggleText, 
        UnityEngine.Events.UnityAction<bool> toggleCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowVerificationPopup(body,
        button1,
        button2,
        buttonCallback,
        prompt,
        defaultInput,
        inputCallback,
        toggleText,
        toggleCallback, new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right });
    }
    #endregion

    #region Popup Callbacks
    /// <summary>
    /// Rate popup with two buttons and all four decors; the body is passed empty.
    /// </summary>
    public void ShowRateUs(UnityEngine.Events.UnityAction<int> buttonCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("rate-popup", "Rate Us!", string.Empty,"Rate 5 Stars", "Remind Me Later", buttonCallback, new List<PopupDecors>() { PopupDecors.Top, PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right });
    }

    /// <summary>
    /// Forwards straight to the manager, and toggle states arrive as a List&lt;bool&gt;.
    /// </summary>
    public void ShowSettings(UnityEngine.Events.UnityAction<int> buttonCallback, UnityEngine.Events.UnityAction<List<bool>> toggleCallback)
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowSettingsPopup(buttonCallback, toggleCallback);
    }

    #endregion

    #region Popup Scenarios
    /// <summary>
    /// Calls go through instance rather than this, so they reach the registered PopupCore even when
    /// invoked on another copy.
    /// </summary>
    public void OnEndContinueLevel(UnityEngine.Events.UnityAction<int> callback)
    {
        instance.ShowGeneric2ButtonPopup("Continue?",
            "Do you want to use a heart to revive?",
            "YES",
            "NO", callback,
            new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });
    }

    /// <summary>
    /// Opens the game-over popup first and then sets the dialog text through the manager.
    /// </summary>
    public void OnEndLevel(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        instance.ShowSingleButtonPopup("Game Over!",
            "HOME",
            callback,
            new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Top });
        instance.ShowDialog(dialogValue);
    }

    public void OnLevelUp(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        instance.ShowLevelupdatePopup(
            callback,
            new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right, PopupDecors.Top });
        instance.ShowDialog(dialogValue);
    }

    public void OnClickedStart(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        instance.showStartButtonPopup("PLAY",
           callback,
           new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right, PopupDecors.Top });
        instance.ShowDialog(dialogValue);
    }

    /// <summary>
    /// Same start popup as OnClickedStart, differing only in the button text.
    /// </summary>
    public void OnAllEventsComplete(UnityEngine.Events.UnityAction<int> callback, string dialogValue)
    {
        instance.showStartButtonPopup("AYOS!",
           callback,
           new List<PopupDecors>() { PopupDecors.Overlay, PopupDecors.Left, PopupDecors.Right, PopupDecors.Top });
        instance.ShowDialog(dialogValue);
    }
    #endregion
}
