using System;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

using PathologicalGames;
using MadLevelManager;

using DG.Tweening;

namespace Elnovex
{
    /// <summary>
    /// Manages the good popups in the game.
    /// </summary>
    public class GoodPopupManager : ElnovexSingleton<GoodPopupManager>
    {
        /// <summary>
        /// Seconds CoHidePopup waits before it rewinds and despawns the current popup, so an exit
        /// tween can play first.
        /// </summary>
        [SerializeField] private float despawnDelay;

        #region System variables

        /// <summary>
        /// Only one set of callbacks exists at a time; PreparePopup and PreparePopupWindow clear
        /// all three before a new popup stores its own.
        /// </summary>
        protected UnityAction<int> buttonCallbackMethod;
        protected UnityAction<string> inputCallbackMethod;
        protected UnityAction<bool> toggleCallbackMethod;

        /// <summary>
        /// Set while CoHidePopup waits, so a second press or HidePopup call on the closing popup
        /// is ignored.
        /// </summary>
        private bool isHiding;

        #endregion

        #region Scene variables

        [SerializeField] protected GameObject overlay;
        [SerializeField] protected GameObject leftDecor;
        [SerializeField] protected GameObject rightDecor;
        [SerializeField] protected GameObject topDecor;

        #endregion

        #region Instances

        /// <summary>
        /// Non-null while a modal popup is up; every Show* method returns early when it is set, so a
        /// second popup is dropped rather than queued.
        /// </summary>
        public GoodPopupWindow currentPopup;
        /// <summary>
        /// Timed notices are tracked apart from currentPopup, so a notice can show over a modal
        /// popup.
        /// </summary>
        protected GoodPopupTimed currentTimed;
        protected GoodPopupLoading currentLoading;
        protected GoodPopupInput currentInput;
        public GoodPopupDialog currentDialog;

        #endregion

        // Holds the decors to be used by the current popup
        public List<PopupDecors> decorList;

        /// <summary>
        /// Name handed to OnPopupEnded; set by ShowDecors, so a popup shown without decors never
        /// raises that event.
        /// </summary>
        private string lastPopupName = string.Empty;

        // Event triggered when any popup has started
        public delegate void PopupStartedDelegate(string popup);
        /// <summary>
        /// Raised from ShowPopup with the popup's GameObject name, which PreparePopup and
        /// PreparePopupWindow set to the prefab string.
        /// </summary>
        public static event PopupStartedDelegate OnPopupStarted;

        // Event triggered when any popup has ended
        public delegate void PopupEndedDelegate(string popup);
        /// <summary>
        /// Raised from OnTweenOutDecor once per decor or dialog that closes, so a popup with
        /// several decors raises it several times; the first call clears lastPopupName and the
        /// later ones pass an empty name.
        /// </summary>
        public static event PopupEndedDelegate OnPopupEnded;

        // Use this for initialization
        protected override void Awake()
        {
            // Always call this in the base class
            base.Awake();
        }

        #region Accessors

        public bool HasActivePopup
        {
            get
            {
                return currentPopup != null;
            }
        }

        public bool HasTimedPopup
        {
            get
            {
                return currentTimed != null;
            }
        }

        #endregion

        #region Main methods

        /// <summary>
        /// Assumes currentDialog is assigned; its "enter" tween is rewound first so it replays from
        /// the start when shown again.
        /// </summary>
        public void ShowDialog(string dialog)
        {
            // Shows the dialog
            GameObject dialogHolder = currentDialog.gameObject;
            NGUITools.SetActive(dialogHolder, true);
            currentDialog.Text = dialog;

            DOTweenAnimation decorAnim = dialogHolder.GetComponent<DOTweenAnimation>();

            if (decorAnim != null)
            {
                dialogHolder.GetComponent<DOTweenAnimation>().DORewind();
                dialogHolder.GetComponent<DOTweenAnimation>().DOPlayById("enter");
            }
        }

        /// <summary>
        /// Without an exit tween the dialog is hidden at once through OnTweenOutDecor, which also
        /// raises OnPopupEnded.
        /// </summary>
        public void HideDialog()
        {
            DOTweenAnimation decorAnim = currentDialog.gameObject.GetComponent<DOTweenAnimation>();

            if (decorAnim != null)
            {
                decorAnim.DOPlayById("exit");
            }
            else
            {
                OnTweenOutDecor(currentDialog.gameObject);
            }
        }

        #endregion

        #region New popup decors logic

        /// <summary>
        /// Shows the decors for the popups.
        /// </summary>
        /// <param name="decors">The decors to be shown.</param>
        // The hiding of the decors is handled separately
        // The decors will be hidden when HidePopup is called
        public void ShowDecors(List<PopupDecors> decors)
        {
            // A null list leaves the earlier decorList and lastPopupName as they were.
            if (decors == null)
            {
                // Return if the current popup does not want to show decors
                return;
            }

            decorList = decors;

            if (leftDecor != null && decors.Contains(PopupDecors.Left))
            {
                TweenInDecor(leftDecor);
            }
            if (rightDecor != null && decors.Contains(PopupDecors.Right))
            {
                TweenInDecor(rightDecor);
            }
            if (topDecor != null && decors.Contains(PopupDecors.Top))
            {
                TweenInDecor(topDecor);
            }
            if (overlay != null && decors.Contains(PopupDecors.Overlay))
            {
                TweenInDecor(overlay);
            }

            // Must run after currentPopup is set, because it reads the name of the popup just
            // prepared.
            lastPopupName = currentPopup.name;
        }

        /// <summary>
        /// Hides the decors that were show with ShowDecors method.
        /// </summary>
        public void HideDecors()
        {
            if (decorList == null)
            {
                return;
            }

            if (leftDecor != null && decorList.Contains(PopupDecors.Left))
            {
                TweenOutDecor(leftDecor);
            }
            if (rightDecor != null && decorList.Contains(PopupDecors.Right))
            {
                TweenOutDecor(rightDecor);
            }
            if (topDecor != null && decorList.Contains(PopupDecors.Top))
            {
                TweenOutDecor(topDecor);
            }
            if (overlay != null && decorList.Contains(PopupDecors.Overlay))
            {
                TweenOutDecor(overlay);
            }

            // Cleared so a second HideDecors call does nothing until ShowDecors runs again.
            decorList = null;
        }

        private void TweenInDecor(GameObject obj)
        {
            NGUITools.SetActive(obj, true);

            DOTweenAnimation decorAnim = obj.GetComponent<DOTweenAnimation>();

            if (decorAnim != null)
            {
                // Rewound before playing so a decor that already ran "enter" animates again
                // instead of staying at its end state.
                obj.GetComponent<DOTweenAnimation>().DORewind();
                obj.GetComponent<DOTweenAnimation>().DOPlayById("enter");
            }
        }

        private void TweenOutDecor(GameObject obj)
        {
            DOTweenAnimation decorAnim = obj.GetComponent<DOTweenAnimation>();

            if (decorAnim != null)
            {
                // The "exit" tween is expected to call OnTweenOutDecor when done; only decors
                // without a tween are deactivated here directly.
                decorAnim.DOPlayById("exit");
            }
            else
            {
                OnTweenOutDecor(obj);
            }
        }

        /// <summary>
        /// Public so a tween completion callback can reach it; it deactivates the object and ends
        /// the popup named by lastPopupName.
        /// </summary>
        public void OnTweenOutDecor(GameObject obj)
        {
            NGUITools.SetActive(obj, false);

            //Invoke the event that tells the observers that a popup has ended
            if (OnPopupEnded != null)
            {
                OnPopupEnded(lastPopupName);
            }

            lastPopupName = string.Empty;
        }

        #endregion

        #region Loading popup
        /// <summary>
        /// Shows the loading popup.
        /// </summary>
        public void ShowLoadingPopup()
        {
            // Only one loading screen at a time; a repeat call does not restart the backend
            // timeout coroutine.
            if (currentLoading != null)
            {
                return;
            }

            // Started by name so HideLoadingPopup can stop it with StopCoroutine on the same
            // string and the same BackendController instance.
            BackendController.Instance.StartCoroutine("TimeOutHandler");

            PrepareLoading("Loading-Popup");

            // Disable control on the current scene
            MadLevelEnabled(false);
        }

        /// <summary>
        /// Hides the loading popup.
        /// </summary>
        public void HideLoadingPopup()
        {
            if (currentLoading == null)
            {
                return;
            }

            // Stopped before despawning so the timeout cannot fire after loading has already
            // ended.
            BackendController.Instance.StopCoroutine("TimeOutHandler");

            // Depsawn the popup
            PoolManager.Pools["Popup"].Despawn(currentLoading.transform);

            currentLoading = null;

            // Enable control on the current scene
            MadLevelEnabled(true);
        }

        #endregion

        #region Generic popup

        /// <summary>
        /// Shows a generic popup with 1 button.
        /// </summary>
        /// <param name="prefabString">Prefab string name.</param>
        /// <param name="titleText">Title text.</param>
        /// <param name="bodyText">Body text.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="buttonCallbackMethod">Callback method to be invoked when a button is pressed.</param>
        /// <param name="decors">Decors.</param>
        public void ShowGenericPopup(string prefabString,
            string titleText,
            string bodyText,
            string button1Text,
            UnityAction<int> buttonCallbackMethod,
            List<PopupDecors> decors = null)
        {
            // Ignored, not queued, while another popup is up; the caller's callback is then never
            // invoked.
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopupWindow(prefabString, titleText, bodyText, buttonCallbackMethod);
            // Buttons must hold at least as many entries as this overload fills, or indexing
            // throws.
            AddButton(popup.Buttons[0], 0, button1Text);

            ShowPopup();
            ShowDecors(decors);

            // Disable control on the current scene
            MadLevelEnabled(false);
        }

        /// <summary>
        /// Shows a generic popup with 2 buttons.
        /// </summary>
        /// <param name="prefabString">Prefab string name.</param>
        /// <param name="titleText">Title text.</param>
        /// <param name="bodyText">Body text.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="button2Text">Button 2 text.</param>
        /// <param name="buttonCallbackMethod">Callback method to be invoked when a button is pressed.</param>
        /// <param name="decors">Decors.</param>
        public void ShowGenericPopup(string prefabString,
            string titleText,
            string bodyText,
            string button1Text,
            string button2Text,
            UnityAction<int> buttonCallbackMethod,
            List<PopupDecors> decors = null)
        {
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopupWindow(prefabString, titleText, bodyText, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);
            AddButton(popup.Buttons[1], 1, button2Text);

            ShowPopup();
            ShowDecors(decors);

            // Disable control on the current scene
            MadLevelEnabled(false);
        }

        /// <summary>
        /// Shows a generic popup with 3 buttons.
        /// </summary>
        /// <param name="prefabString">Prefab string name.</param>
        /// <param name="titleText">Title text.</param>
        /// <param name="bodyText">Body text.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="button2Text">Button 2 text.</param>
        /// <param name="button3Text">Button 3 text.</param>
        /// <param name="buttonCallbackMethod">Callback method to be invoked when a button is pressed.</param>
        public void ShowGenericPopup(string prefabString,
            string titleText,
            string bodyText,
            string button1Text,
            string button2Text,
            string button3Text,
            UnityAction<int> buttonCallbackMethod)
        {
            // Unlike the other overloads this one shows no decors, so OnPopupEnded never fires for
            // it.
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopupWindow(prefabString, titleText, bodyText, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);
            AddButton(popup.Buttons[1], 1, button2Text);
            AddButton(popup.Buttons[2], 2, button3Text);

            ShowPopup();

            MadLevelEnabled(false);
        }
        #endregion

        #region Generic popup without title and body text
        /// <summary>
        /// Generic popup without title and body text
        /// </summary>
        /// <param name="prefabString"></param>
        /// <param name="buttonCallback"></param>
        public void ShowGenericPopup(string prefabString, UnityAction<int> buttonCallback)
        {
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopup(prefabString, string.Empty, buttonCallback);

            List<PopupDecors> decors = new List<PopupDecors> { PopupDecors.Overlay };

            // Binds every button the prefab has; the index passed to the callback is the button's
            // position in Buttons.
            for (int indx = 0; indx < popup.Buttons.Count; ++indx)
            {
                AddButton(popup.Buttons[indx], indx, string.Empty);
            }

            ShowPopup();
            ShowDecors(decors);

            // Disable control on the current scene
            MadLevelEnabled(false);
        }
        #endregion

        #region Error popup

        /// <summary>
        /// Shows an error popup.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="buttonCallbackMethod">Callback method to be invoked when a button is pressed.</param>
        public void ShowErrorPopup(string text, string button1Text, UnityAction<int> buttonCallbackMethod)
        {
            Debug.Log("ShowErrorPopup");
            
            if (currentPopup != null)
            {
                return;
            }

            // Shows no decors, so lastPopupName stays unset and no OnPopupEnded follows.
            GoodPopupWindow popup = PreparePopup("error-popup", text, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);

            ShowPopup();

            // Disable control on the current scene
            MadLevelEnabled(false);
        }

        #endregion

        #region Input popup

        /// <summary>
        /// Shows the input popup.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="placeholderPrompt">Placeholder prompt.</param>
        /// <param name="defaultInputText">Default input text.</param>
        /// <param name="inputCallbackMethod">Input callback method</param>
        public void ShowInputPopup(string text,
            string button1Text,
            string placeholderPrompt,
            string defaultInputText,
            UnityAction<string> inputCallbackMethod)
        {
            Debug.Log("ShowInputPopup");

            if (currentPopup != null)
            {
                return;
            }

            // The string callback goes to inputCallbackMethod only because PreparePopup checks the
            // delegate type; no button callback is set.
            GoodPopupWindow popup = PreparePopup("input-popup", text, inputCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);

            // The "input-popup" prefab must carry a GoodPopupInput, otherwise the cast gives null
            // and the next line throws.
            GoodPopupInput inputPopup = popup as GoodPopupInput;
            // InputSubmitted reads the typed text from currentInput, and HideInput closes it.
            currentInput = inputPopup;

            AddInput(inputPopup.input, placeholderPrompt, defaultInputText);

            ShowPopup();

            // Disable control on the current scene
            MadLevelEnabled(false);
        }

        /// <summary>
        /// Shows the registration popup.
        /// </summary>
        /// <param name="bodyText"></param>
        /// <param name="button1Text"></param>
        /// <param name="buttonCallbackMethod"></param>
        /// <param name="placeholderPrompt"></param>
        /// <param name="defaultInputText"></param>
        /// <param name="inputCallbackMethod"></param>
        /// <param name="decors"></param>
        public void ShowRegistrationPopup(string bodyText,
            string button1Text,
            UnityAction<int> buttonCallbackMethod,
            string placeholderPrompt,
            string defaultInputText,
            UnityAction<string> inputCallbackMethod,
            List<PopupDecors> decors = null)
        {
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopup("Register-Popup", bodyText, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);

            GoodPopupInput inputPopup = popup as GoodPopupInput;

            AddInput(inputPopup.input, placeholderPrompt, defaultInputText);
            // Set after PreparePopup because PreparePopup clears every callback and keeps only the
            // button one here.
            this.inputCallbackMethod = inputCallbackMethod;

            // While currentInput is set, ButtonPressed leaves hiding to the caller, which uses
            // HideInput or HidePopup.
            currentInput = inputPopup;
            ShowPopup();
            ShowDecors(decors);

            // Disable control on the current scene
            MadLevelEnabled(false);

            AndroidGoogleAnalytics.instance.SendView("Registration");
        }

        #endregion

        #region Mystery Box

        public void ShowMysteryBoxPopup(string titleText,
            string bodyText,
            UnityAction<int> buttonCallbackMethod)
        {
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopupWindow("MysteryBox-Popup", titleText, bodyText, buttonCallbackMethod);

            // Bound to ButtonPressedMysteryBox, which never hides the popup, so the box stays up
            // through its reward animations.
            AddButtonMysBox(popup.Buttons[0], 0, string.Empty);

            ShowPopup();
            ShowDecors(new List<PopupDecors> { PopupDecors.Overlay });

            // Disable control on the current scene
            MadLevelEnabled(false);

            AndroidGoogleAnalytics.instance.SendView("Mystery Box");
        }

        #endregion

        #region Verify Acct

        /// <summary>
        /// Shows the verification popup.
        /// </summary>
        /// <param name="bodyText"></param>
        /// <param name="button1Text"></param>
        /// <param name="buttonCallbackMethod"></param>
        /// <param name="placeholderPrompt"></param>
        /// <param name="defaultInputText"></param>
        /// <param name="inputCallbackMethod"></param>
        /// <param name="decors"></param>
        public void ShowVerificationPopup(string bodyText,
            string button1Text,
            string button2Text,
            UnityAction<int> buttonCallbackMethod,
            string placeholderPrompt,
            string defaultInputText,
            UnityAction<string> inputCallbackMethod,
            string toggleText,
            UnityAction<bool> toggleCallbackMethod,
            List<PopupDecors> decors = null)
        {
            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopup("Verify-Popup", bodyText, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, button1Text);
            AddButton(popup.Buttons[1], 1, button2Text);
            // The third button gets no label; its index 2 still reaches buttonCallbackMethod.
            AddButton(popup.Buttons[2], 2, string.Empty);

            GoodPopupInput inputPopup = popup as GoodPopupInput;

            AddInput(inputPopup.input, placeholderPrompt, defaultInputText);
            this.inputCallbackMethod = inputCallbackMethod;

            // The toggle is only wired when a callback is given; ToggleChanged casts currentInput
            // to GoodPopupVerify to read its value.
            if (toggleCallbackMethod != null)
            {
                GoodPopupVerify verifyPopup = popup as GoodPopupVerify;

                AddToggle(verifyPopup.toggle);
                this.toggleCallbackMethod = toggleCallbackMethod;
            }

            currentInput = inputPopup;
            ShowPopup();
            ShowDecors(decors);

            // Disable control on the current scene
            MadLevelEnabled(false);

            AndroidGoogleAnalytics.instance.SendView("Verification");
        }

        /// <summary>
        /// Sets the label status of the input popup.
        /// </summary>
        /// <param name="status">Status.</param>
        public void ChangeInputPopupStatus(string status)
        {
            if (currentInput == null)
            {
                return;
            }

            currentInput.Status = status;
        }

        /// <summary>
        /// Hides the input.
        /// </summary>
        public void HideInput()
        {
            if (currentInput == null)
            {
                return;
            }

            // Rewound before despawn so the pooled instance starts from its first frame when
            // spawned again.
            currentPopup.GetComponent<DOTweenAnimation>().DORewind();

            // Depsawn the popup
            PoolManager.Pools["Popup"].Despawn(currentPopup.transform);

            // Unlike HidePopup this despawns at once, with no despawnDelay, and unlocks scene
            // input in the same frame.
            HideDecors();

            currentPopup = null;
            currentInput = null;
            isHiding = false;
            
            // Enable control on the current scene
            MadLevelEnabled(true);
        }

        #endregion

        #region Confirmatipn popup

        /// <summary>
        /// Shows the confirmation popup.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="title">Title.</param>
        /// <param name="button1Text">Button 1 text.</param>
        /// <param name="button2Text">Button 2 text.</param>
        /// <param name="buttonCallbackMethod">Callback method to be invoked when a button is pressed.</param>
        public void ShowConfirmationPopup(string text,
            string title,
            string button1Text,
            string button2Text,
            UnityAction<int> buttonCallbackMethod)
        {
            Debug.Log("ShowConfirmationPopup");

            if (currentPopup != null)
            {
                return;
            }

            GoodPopupWindow popup = PreparePopup("confirmation-popup", text, buttonCallbackMethod);
            // PreparePopup sets only the body, so the title is set here.
            popup.TitleText = title;

            AddButton(popup.Buttons[0], 0, button1Text);
            AddButton(popup.Buttons[1], 1, button2Text);

            ShowPopup();
            ShowDecors(new List<PopupDecors> { PopupDecors.Overlay });

            MadLevelEnabled(false);
        }

        #endregion

        #region Settings Popup
        /// <summary>
        /// Shows the Settings screen
        /// </summary>
        /// <param name="buttonCallbackMethod"></param>
        /// <param name="toggleCallbackMethod"></param>
        public void ShowSettingsPopup(UnityAction<int> buttonCallbackMethod,
            UnityAction<List<bool>> toggleCallbackMethod)
        {
            if (currentPopup != null)
            {
                return;
            }

            // The toggle callback parameter is never stored or wired; only the two buttons are
            // bound.
            GoodPopupWindow popup = PreparePopup("settings-Popup", string.Empty, buttonCallbackMethod);

            AddButton(popup.Buttons[0], 0, string.Empty);
            AddButton(popup.Buttons[1], 1, string.Empty);

            ShowPopup();
            ShowDecors(new List<PopupDecors> { PopupDecors.Overlay });

            MadLevelEnabled(false);
        }

        #endregion

        #region Notication popup

        /// <summary>
        /// Shows the notication popup.
        /// </summary>
        /// <param name="prefab">Prefab string name.</param>
        /// <param name="text">Text.</param>
        /// <param name="seconds">Seconds.</param>
        /// <param name="spriteName">Icon sprite name.</param>
        public void ShowNotificationPopup(string prefab, string text, float seconds, string spriteName = "")
        {
            // Only one notice at a time; calls made while one is showing are dropped.
            if (currentTimed != null)
            {
                return;
            }

            GoodPopupTimed notification = PrepareTimed(prefab);
            notification.BodyText = text;

            // The cast assumes the prefab is a GoodPopupNotification whenever a sprite name is
            // given.
            if (spriteName != string.Empty)
            {
                GoodPopupNotification notif = notification as GoodPopupNotification;
                notif.IconSpriteName = spriteName;
            }

            ShowNotification(notification);

            //Disable control on the current scene
            MadLevelEnabled(false);

            // HideNotification unlocks scene input again unless a modal or loading popup is up.
            Invoke("OnHideNotification", seconds);
        }

        /// <summary>
        /// Shows the notification.
        /// </summary>
        /// <param name="popup">Popup.</param>
        public void ShowNotification(GoodPopupTimed popup)
        {
            popup.GetComponent<DOTweenAnimation>().DORewind();
            popup.GetComponent<DOTweenAnimation>().DOPlayById("enter");
        }

        public void MysteryBoxPlayAnim(string methodName, float timeDelay = 0f)
        {
            // Forwards by method name, so methodName must match a method on GoodPopupMysteryBox,
            // such as PlayOpenAnim.
            currentPopup.GetComponent<GoodPopupMysteryBox>().Invoke(methodName, timeDelay);
        }

        /// <summary>
        /// Raises the hide notification event.
        /// </summary>
        public void OnHideNotification()
        {
            currentTimed.GetComponent<DOTweenAnimation>().DOPlayById("exit");
            // Subscribed after the exit tween starts; HideNotification unsubscribes, so a pooled
            // instance does not keep a stale handler.
            currentTimed.OnAnimExitComplete += HideNotification;
        }

        private void HideNotification()
        {
            Debug.Log("HideNotification");
            // currentTimed must still be set; a second notice cannot replace it because
            // ShowNotificationPopup returns early until this clears it.
            PoolManager.Pools["Popup"].Despawn(currentTimed.transform);
            currentTimed.OnAnimExitComplete -= HideNotification;
            currentTimed = null;
            MadLevelEnabled(currentPopup == null && currentLoading == null);
        }

        #endregion

        #region Generic popup methods
        /// <summary>
        /// Shows the popup.
        /// </summary>
        public void ShowPopup()
        {
            DOTweenAnimation[] tweenAnimations = currentPopup.GetComponents<DOTweenAnimation>();

            // Without tweens the popup is moved to z = -1, which brings it in front of scene
            // content at z = 0.
            if (tweenAnimations == null || tweenAnimations.Length == 0)
            {
                currentPopup.transform.position = new Vector3(0, 0, -1f);

            }
            else if (tweenAnimations.Length == 1)
            {
                // A single tween is played regardless of its id; with several, only the one with
                // id "enter" plays.
                currentPopup.GetComponent<DOTweenAnimation>().DOPlay();
            }
            else
            {
                currentPopup.GetComponent<DOTweenAnimation>().DOPlayById("enter");
            }

            //Invoke the event that tells the observers that a popup is shown
            if (OnPopupStarted != null)
            {
                OnPopupStarted(currentPopup.name);
            }
        }

        /// <summary>
        /// Shows the overlay.
        /// </summary>
        public void ShowOverlay()
        {
            NGUITools.SetActive(overlay.gameObject, true);
        }

        /// <summary>
        /// Hides the overlay.
        /// </summary>
        public void HideOverlay()
        {
            NGUITools.SetActive(overlay.gameObject, false);
        }

        /// <summary>
        /// Hides the popup.
        /// </summary>
        public void HidePopup()
        {
            if (currentPopup == null || isHiding)
            {
                return;
            }

            // Without a BackendController instance the popup is never despawned or cleared, but
            // scene input is still unlocked.
            if (BackendController.Instance != null)
            {
                // Scene input is unlocked right away while despawn waits despawnDelay, so
                // currentPopup stays set until then and new popups are refused meanwhile.
                isHiding = true;
                StartCoroutine(CoHidePopup());
            }

            // Enable control on the current scene
            MadLevelEnabled(true);
        }

        private IEnumerator CoHidePopup()
        {
            yield return new WaitForSeconds(despawnDelay);   
            
            // currentPopup is read after the wait; no other popup can be shown meanwhile, so it is
            // still the one being hidden unless HideInput cleared it.
            DOTweenAnimation[] animations = currentPopup.GetComponents<DOTweenAnimation>();

            foreach(DOTweenAnimation anim in animations)
            {
                // Rewound and paused so the pooled instance does not keep playing once despawned.
                anim.DORewind();
                anim.DOPause();
            }

            // Depsawn the popup
            PoolManager.Pools["Popup"].Despawn(currentPopup.transform);

            HideDecors();

            currentPopup = null;
            currentInput = null;
            isHiding = false;

            yield return null;
        }

        #endregion

        #region Instantiate methods

        /// <summary>
        /// Prepares the timed.
        /// </summary>
        /// <returns>The timed.</returns>
        /// <param name="prefabString">Prefab string.</param>
        public GoodPopupTimed PrepareTimed(string prefabString)
        {
            // Use the pool manager to spawn the prefab
            Transform popupObject = PoolManager.Pools["Popup"].Spawn(prefabString, new Vector3(0, 1f), Quaternion.identity);
            GoodPopupTimed popup = popupObject.GetComponent<GoodPopupTimed>();

            currentTimed = popup;
            return popup;
        }

        /// <summary>
        /// Prepares the loading.
        /// </summary>
        /// <returns>The loading.</returns>
        /// <param name="prefabString">Prefab string.</param>
        public GoodPopupLoading PrepareLoading(string prefabString)
        {
            // Use the pool manager to spawn the prefab
            Transform popupObject = PoolManager.Pools["Popup"].Spawn(prefabString, new Vector3(0, 0f), Quaternion.identity);
            GoodPopupLoading popup = popupObject.GetComponent<GoodPopupLoading>();

            currentLoading = popup;

            return popup;
        }

        /// <summary>
        /// Prepares the popup window.
        /// </summary>
        /// <returns>The popup window.</returns>
        /// <param name="prefabString">Prefab string.</param>
        /// <param name="title">Title.</param>
        /// <param name="body">Body.</param>
        /// <param name="callbackMethod">Callback method.</param>
        public GoodPopupWindow PreparePopupWindow(string prefabString, string title, string body, Delegate callbackMethod)
        {
            // Use the pool manager to spawn the prefab
            Transform popupObject = PoolManager.Pools["Popup"].Spawn(prefabString, new Vector3(0, 1.5f), Quaternion.identity);
            // Renamed to the prefab key so OnPopupStarted and OnPopupEnded report that key, not a
            // pooled clone name.
            popupObject.name = prefabString;

            GoodPopupWindow popup = popupObject.GetComponent<GoodPopupWindow>();
            // Empty strings keep the prefab's own text; a null text is not empty and would be
            // assigned.
            if (body != string.Empty)
            {
                popup.BodyText = body;
            }
            if (title != string.Empty)
            {
                popup.TitleText = title;
            }

            //reset all callbacks
            ResetCallbacks();

            // Check the callback type
            if (callbackMethod is UnityAction<int>)
            {
                buttonCallbackMethod = callbackMethod as UnityAction<int>;
            }
            else if (callbackMethod is UnityAction<string>)
            {
                inputCallbackMethod = callbackMethod as UnityAction<string>;
            }

            // Clears every holder; a loading popup still up is hidden first, and currentPopup is set
            // again just below.
            ResetHolders();

            currentPopup = popup;
            return popup;
        }

        protected void ResetCallbacks()
        {
            buttonCallbackMethod = null;
            inputCallbackMethod = null;
            toggleCallbackMethod = null;
        }

        protected void ResetHolders()
        {
            currentInput = null;
            HideLoadingPopup();
            currentPopup = null;
            currentInput = null;
        }

        /// <summary>
        /// Prepares the popup.
        /// </summary>
        /// <returns>The popup.</returns>
        /// <param name="prefabString">Prefab string.</param>
        /// <param name="text">Text.</param>
        /// <param name="callbackMethod">Callback method.</param>
        public GoodPopupWindow PreparePopup(string prefabString, string text, Delegate callbackMethod)
        {
            // Use the pool manager to spawn the prefab
            Transform popupObject = PoolManager.Pools["Popup"].Spawn(prefabString, new Vector3(0, 1.5f), Quaternion.identity);
            popupObject.name = prefabString;

            GoodPopupWindow popup = popupObject.GetComponent<GoodPopupWindow>();
            if (text != string.Empty)
            {
                popup.BodyText = text;
            }

            // Same reset as ResetCallbacks but without ResetHolders, so currentInput and
            // currentLoading survive.
            buttonCallbackMethod = null;
            inputCallbackMethod = null;
            toggleCallbackMethod = null;

            // Check the callback type
            if (callbackMethod is UnityAction<int>)
            {
                buttonCallbackMethod = callbackMethod as UnityAction<int>;
            }
            else if (callbackMethod is UnityAction<string>)
            {
                inputCallbackMethod = callbackMethod as UnityAction<string>;
            }

            currentPopup = popup;
            return popup;
        }

        #endregion

        #region Callback methods

        /// <summary>
        /// Adds the button.
        /// </summary>
        /// <param name="button">Button.</param>
        /// <param name="buttonIndex">Button index.</param>
        /// <param name="buttonText">Button text.</param>
        public void AddButton(UIButton button, int buttonIndex, string buttonText)
        {
            if (buttonText != string.Empty)
            {
                // The label is taken to be the button's first child.
                button.transform.GetChild(0).GetComponent<UILabel>().text = buttonText;
            }

            EventDelegate eventDelegate = new EventDelegate(this, "ButtonPressed");
            // The value fills ButtonPressed's single int parameter, so the method name string must
            // match an existing method with that signature.
            eventDelegate.parameters[0].value = buttonIndex;

            // Set replaces earlier handlers, so reusing a pooled button never stacks clicks.
            EventDelegate.Set(button.onClick, eventDelegate);
        }

        /// <summary>
        /// Adds the input.
        /// </summary>
        /// <param name="input">Input.</param>
        /// <param name="defaultInputText">Default input text.</param>
        public void AddInput(UIInput input, string placeholderPrompt, string defaultInputText)
        {
            input.value = defaultInputText;
            input.defaultText = placeholderPrompt;

            EventDelegate eventDelegate = new EventDelegate(this, "InputSubmitted");

            // Bound to onChange, so the callback fires on every edit, not only on submit.
            EventDelegate.Set(input.onChange, eventDelegate);
        }

        public void AddToggle(UIToggle toggle)
        {
            EventDelegate eventDelegate = new EventDelegate(this, "ToggleChanged");

            EventDelegate.Set(toggle.onChange, eventDelegate);
        }

        /// <summary>
        /// Handler when the toggle is changed
        /// </summary>
        public void ToggleChanged()
        {
            if (toggleCallbackMethod != null)
            {
                GoodPopupVerify verifyPopup = currentInput as GoodPopupVerify;

                toggleCallbackMethod(verifyPopup.ToogleValue);
            }
        }

        /// <summary>
        /// Handles when the value of the input is changed
        /// </summary>
        public void InputSubmitted()
        {
            if (inputCallbackMethod != null)
            {
                inputCallbackMethod(currentInput.Value);
            }
        }

        /// <summary>
        /// Handles when a button is pressed.
        /// </summary>
        /// <param name="buttonIndex">Button index.</param>
        public void ButtonPressed(int buttonIndex)
        {
            // A press on a popup that is already closing is ignored.
            if (isHiding)
            {
                return;
            }

            // Popups with an input stay open after a click; the scene decides when to close them.
            if (currentInput == null)
            {
                // If there is an instance of an input, the main scene handles when to hide the popup
                HidePopup();
            }

            if (buttonCallbackMethod != null)
            {

                // The callback runs after HidePopup starts, while currentPopup is still set until
                // the delayed despawn.
                buttonCallbackMethod(buttonIndex);
            }
        }

        public void AddButtonMysBox(UIButton button, int buttonIndex, string buttonText)
        {
            if (buttonText != string.Empty)
            {
                button.transform.GetChild(0).GetComponent<UILabel>().text = buttonText;
            }

            EventDelegate eventDelegate = new EventDelegate(this, "ButtonPressedMysteryBox");
            eventDelegate.parameters[0].value = buttonIndex;

            EventDelegate.Set(button.onClick, eventDelegate);
        }

        public void ButtonPressedMysteryBox(int buttonIndex)
        {
            if (buttonCallbackMethod != null)
            {
                buttonCallbackMethod(buttonIndex);
            }
        }

        /// <summary>
        /// Enables or disables input on the current level scene
        /// </summary>
        /// <param name="isEnabled"></param>
        public void MadLevelEnabled(bool isEnabled)
        {
            // Errors are swallowed on purpose: a scene with no MadPanel or MadDragStopDraggable
            // throws on the null access and is simply left alone.
            try
            {
                MadPanel madPanel = FindObjectOfType<MadPanel>();

                // If MadPanel exists but the drag component does not, the panel changes and the
                // drag stays as it was.
                madPanel.ignoreInput = !isEnabled;

                MadDragStopDraggable dragStopper = FindObjectOfType<MadDragStopDraggable>();

                dragStopper.enabled = isEnabled;
            }
            catch
            {
            }
        }

        #endregion
    }
}
