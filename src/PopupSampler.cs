/*
 * Exercises the popup system from the inspector. Each button-marked method opens one kind of popup
 * through GoodPopupManager or PopupCore, passing handlers that log which button, text or toggle
 * value came back. While enabled, it also listens to the manager's popup start and end events and
 * logs each popup name.
 */
using System.Collections.Generic;
using Elnovex;
using UnityEngine;

public class PopupSampler : MonoBehaviour 
{
    [EasyEditor.Inspector]
    public void Settings()
    {
        GoodPopupManager.instance.ShowSettingsPopup(OnButtonCallback, OnToggleCallback);
    }

    [EasyEditor.Inspector]
    public void ShowContinue()
    {
        PopupCore.instance.ShowContinuePopup(OnButtonCallback);
    }

    [EasyEditor.Inspector]
    public void ShowResults()
    {
        PopupCore.instance.ShowResultsPopup(OnButtonCallback);
    }

    [EasyEditor.Inspector]
    public void ShowNotification()
    {
        // The instruction notification takes no callback and is shown with a duration of 2.
        PopupCore.instance.ShowInstructionNotification("Rescue the team!", duration: 2);
    }

    [EasyEditor.Inspector]
    public void ShowRegister()
    {
        // Registration returns typed text through OnTextFieldCallback, as well as button presses
        // through OnButtonCallback.
        PopupCore.instance.ShowRegistration(OnButtonCallback, OnTextFieldCallback);
    }

    [EasyEditor.Inspector]
    public void ShowVerify()
    {
        PopupCore.instance.ShowVerification(OnButtonCallback, OnTextFieldCallback, OnToggleCallback);
    }

    [EasyEditor.Inspector]
    public void ShowGenericPopup1()
    {
        // Generic one-button popup: title, body and button label, with an Overlay decoration,
        // reporting the press through OnOkayPress.
        PopupCore.instance.ShowGeneric1ButtonPopup("SAMPLE POP UP",
                                                    "SAMPLE BODY.",
                                                    "Okay",
                                                    OnOkayPress,
                                                    new List<PopupDecors>() { PopupDecors.Overlay });
    }

    [EasyEditor.Inspector]
    public void ShowGenericPopup2()
    {
        // The two-button variant gives OnOkayPress to both buttons, so the handler's int argument
        // is what separates Okay from Cancel.
        PopupCore.instance.ShowGeneric2ButtonPopup("SAMPLE POP UP",
                                                    "SAMPLE BODY.",
                                                    "Okay",
                                                    "Cancel",
                                                    OnOkayPress,
                                                    new List<PopupDecors>() { PopupDecors.Overlay });
    }

    [EasyEditor.Inspector]
    public void ShowMysteryBox()
    {
        // Mystery box popup: a message, a tap prompt, and a handler that logs the index it
        // receives.
        GoodPopupManager.instance.ShowMysteryBoxPopup("Congratulations! You have won a mystery reward!", "Tap to open!", OnPressMysteryBox);
    }

    [EasyEditor.Inspector]
    public void ShowGemContinue()
    {
        GoodPopupManager.instance.ShowGenericPopup("GemContinue-Popup", OnButtonCallback);
    }


    [EasyEditor.Inspector]
    public void ForceHidePopup()
    {
        // The mystery box animation is restarted before PopupCore hides the current popup.
        GoodPopupManager.instance.MysteryBoxPlayAnim("RestartAnim");
        PopupCore.instance.HidePopup();
    }

    [EasyEditor.Inspector]
    public void ForceHideInput()
    {
        GoodPopupManager.instance.HideInput();     
    }

    [EasyEditor.Inspector]
    public void ShowLoading()
    {
        GoodPopupManager.instance.ShowLoadingPopup();
    }

    [EasyEditor.Inspector]
    public void HideLoading()
    {
        GoodPopupManager.instance.HideLoadingPopup();
    }

    [EasyEditor.Inspector]
    public void CheckIP()
    {
    }
    public List<string> popups;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void OnEnable()
    {
        // Removing each handler before adding it keeps a single subscription, even if OnEnable
        // runs again without OnDisable in between.
        GoodPopupManager.OnPopupStarted -= OnPopupStarted;
        GoodPopupManager.OnPopupStarted += OnPopupStarted;

        GoodPopupManager.OnPopupEnded -= OnPopupEnded;
        GoodPopupManager.OnPopupEnded += OnPopupEnded;
    }
    void OnDisable()
    {
        // These are static events, so without unsubscribing they would keep calling this component
        // after it is disabled.
        GoodPopupManager.OnPopupEnded -= OnPopupEnded;
        GoodPopupManager.OnPopupStarted -= OnPopupStarted;
    }
    [EasyEditor.Inspector]
    public void ShowPause()
    {
        GoodPopupManager.instance.ShowGenericPopup("Pause-Popup", OnPause);
    }

    [EasyEditor.Inspector]
    public void ShowPauseInstant()
    {
        GoodPopupManager.instance.ShowGenericPopup("Pause-Instant-Popup", OnPause);
    }

    [EasyEditor.Inspector]
    public void ShowGeneric2ButtonNoPause()
    {
        // Full overload: popup name, empty title, body text, two button labels, handler and an
        // Overlay decoration.
        GoodPopupManager.instance.ShowGenericPopup("Generic-2Button_NoPause",
                                                    string.Empty,
                                                    "Do you wish to quit the game?",
                                                    "Yes",
                                                    "No",
                                                    OnButtonCallback, new List<PopupDecors>() { PopupDecors.Overlay });
    }

    [EasyEditor.Inspector]
    public void ShowInGameQuit()
    {
        GoodPopupManager.instance.ShowGenericPopup("InGameQuit", OnButtonCallback);
    }

    void OnPause(int idx)
    {

    }
    public void OnPressMysteryBox(int i)
    {
        UnityEngine.Debug.Log("buttonCallback: " + i);
    }

    void OnOkayPress(int i)
    {

    }

    // Generic pop up callbacks
    void OnButtonCallback(int i)
    {
        // Logs the pressed button's index. Most popups here share this handler, so the log line
        // alone does not say which popup sent it.
        UnityEngine.Debug.Log("buttonCallback: " + i);
    }

    void OnTextFieldCallback(string s)
    {
        UnityEngine.Debug.Log("textFieldCallback: " + s);
    }

    void OnToggleCallback(bool isOn)
    {
        UnityEngine.Debug.Log("toggleCallback: " + isOn);
    }

    /// <summary>
    /// The bool and List&lt;bool&gt; overloads let the same name be passed wherever a popup expects
    /// either toggle handler type; the compiler picks one by the delegate type the parameter needs.
    /// </summary>
    void OnToggleCallback(List<bool> isOn)
    {
        UnityEngine.Debug.Log("toggleCallback: " + isOn);
    }
    void OnPopupStarted(string name)
    {
        Debug.Log("popup started : " + name);
    }

    void OnPopupEnded(string name)
    {
        Debug.Log("popup ended : " + name);
    }
}
