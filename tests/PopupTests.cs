/*
 * Tests GoodPopupManager and PopupCore popups in a scene with a MadPanel map and a draggable that
 * open popups are expected to lock. The constructor builds the manager and a backend with
 * subscriptions off, and records the static OnPopupStarted and OnPopupEnded events into events.
 * Presses are sent as OnClick to button objects, callbacks land in pressed, and Host.Seconds runs
 * time past the close delay before a popup goes back to its pool. The tests cover text and decors,
 * callback indexes, the one-popup-at-a-time rule, input and verification popups, timed
 * notifications, loading with its backend timeout, and dialogs.
 */
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using Elnovex;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class PopupTests : GameTest, System.IDisposable
{
    readonly GoodPopupManager manager;
    readonly MadPanel panel;
    readonly List<int> pressed = new List<int>();
    readonly List<string> events = new List<string>();

    public PopupTests()
    {
        manager = Scenes.BuildPopupManager();
        panel = new GameObject("Panel").AddComponent<MadPanel>();
        new GameObject("Drag").AddComponent<MadDragStopDraggable>();
        CreateStaticClass.InstanstiatePrefab("BackendController");
        BackendController.Instance.IsSubsActivated = false;
        GoodPopupManager.OnPopupStarted += Started;
        GoodPopupManager.OnPopupEnded += Ended;
        Host.Frame();
    }

    void Started(string popup) => events.Add("started " + popup);
    void Ended(string popup) => events.Add("ended " + popup);

    /// <summary>
    /// Because the class lists System.IDisposable again, this new Dispose is the one the interface
    /// calls. It unhooks the static handlers before base cleanup so they stop recording into this
    /// instance.
    /// </summary>
    public new void Dispose()
    {
        GoodPopupManager.OnPopupStarted -= Started;
        GoodPopupManager.OnPopupEnded -= Ended;
        base.Dispose();
    }

    /// <summary>
    /// Reads a non-public instance field of the manager by reflection, since that is where the
    /// decor objects are held.
    /// </summary>
    GameObject Decor(string name) => (GameObject)typeof(GoodPopupManager).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(manager);

    static string Text(Component popup, string path) => popup.transform.Find(path).GetComponent<UILabel>().text;

    static void Press(GoodPopupWindow popup, int index) => popup.Buttons[index].gameObject.SendMessage("OnClick");

    /// <summary>
    /// Also checks that the two locks agree, so that one bool tells whether the map is locked: the
    /// panel ignoring input must match the draggable being disabled.
    /// </summary>
    bool Locked
    {
        get
        {
            Assert.Equal(panel.ignoreInput, !Object.FindObjectOfType<MadDragStopDraggable>().enabled);
            return panel.ignoreInput;
        }
    }

    [Fact]
    public void Generic2ButtonPopupShowsItsTextsAndDecorsAndCallsBackWithThePressedIndexAfterDespawnDelay()
    {
        PopupCore.instance.ShowGeneric2ButtonPopup("Continue?", "Revive?", "YES", "NO", pressed.Add,
            new List<PopupDecors> { PopupDecors.Overlay, PopupDecors.Left });
        GoodPopupWindow popup = manager.currentPopup;
        Assert.Equal("Generic-2Button", popup.name);
        Assert.Equal(new[] { "Continue?", "Revive?", "YES", "NO" },
            new[] { Text(popup, "Title"), Text(popup, "Body"), Text(popup, "Button0/Label"), Text(popup, "Button1/Label") });
        Assert.True(Decor("overlay").activeSelf && Decor("leftDecor").activeSelf);
        Assert.False(Decor("rightDecor").activeSelf || Decor("topDecor").activeSelf);
        Assert.True(Locked);

        // Button 1 is reported. The press on 0, which comes after closing has begun, is ignored,
        // and the map unlocks at once.
        Press(popup, 1);
        Press(popup, 0);
        Assert.Equal(new[] { 1 }, pressed);
        Assert.False(Locked);
        // The popup stays current through 0.25 s and is gone by 0.35 s, with its decors hidden.
        // The expected events end with a second ended event that carries an empty name.
        Host.Seconds(0.25f);
        Assert.Same(popup, manager.currentPopup);
        Host.Seconds(0.1f);
        Assert.Null(manager.currentPopup);
        Assert.False(popup.gameObject.activeSelf);
        Assert.False(Decor("overlay").activeSelf || Decor("leftDecor").activeSelf);
        Assert.Equal(new[] { "started Generic-2Button", "ended Generic-2Button", "ended " }, events);
    }

    [Theory]
    [InlineData("Generic-1Button", 0, "Title", "OK")]
    [InlineData("Verify-Popup", 2, "Title", "C")]
    [InlineData("error-popup", 0, "Nako Po!", "OK")]
    [InlineData("confirmation-popup", 1, "Title", "NO")]
    [InlineData("rate-popup", 1, "Rate Us!", "Remind Me Later")]
    [InlineData("generic-levelupdatePopup", 0, "", "")]
    [InlineData("generic-StartPopup", 0, "", "PLAY")]
    [InlineData("SingleButtonPopUp", 0, "Game Over!", "HOME")]
    [InlineData("Continue-Popup", 1, "", "")]
    [InlineData("Results-Popup", 0, "", "")]
    [InlineData("settings-Popup", 1, "", "")]
    public void EachPopupKindShowsItsTextsCallsBackWithTheIndexAndReturnsToThePool(string kind, int index, string title, string buttonText)
    {
        // The label checks read from the popup's own objects, so empty strings mean an empty
        // label.
        Open(kind);
        GoodPopupWindow popup = manager.currentPopup;
        Assert.Equal(kind, popup.name);
        Assert.Equal(title, Text(popup, "Title"));
        Assert.Equal(buttonText, popup.Buttons[index].transform.GetChild(0).GetComponent<UILabel>().text);
        Press(popup, index);
        Assert.Equal(new[] { index }, pressed);
        Host.Seconds(0.35f);
        Assert.Null(manager.currentPopup);
        Assert.False(popup.gameObject.activeSelf);
        // Reopening is expected to return the very same window, which shows it went back to the
        // pool instead of being destroyed.
        Open(kind);
        Assert.Same(popup, manager.currentPopup);
    }

    /// <summary>
    /// Maps each kind to the call that shows it. The Results popup needs its Score, Coins and
    /// StartingCoins world variables set up first.
    /// </summary>
    void Open(string kind)
    {
        PopupCore core = PopupCore.instance;
        switch (kind)
        {
            case "Generic-1Button": core.ShowGeneric1ButtonPopup("Title", "Body", "OK", pressed.Add); break;
            case "Verify-Popup": manager.ShowGenericPopup(kind, "Title", "Body", "A", "B", "C", pressed.Add); break;
            case "error-popup": core.ShowGenericError("Body", "OK", pressed.Add); break;
            case "confirmation-popup": manager.ShowConfirmationPopup("Body", "Title", "YES", "NO", pressed.Add); break;
            case "rate-popup": core.ShowRateUs(pressed.Add); break;
            case "generic-levelupdatePopup": core.OnLevelUp(pressed.Add, "Level up"); break;
            case "generic-StartPopup": core.OnClickedStart(pressed.Add, "Start"); break;
            case "SingleButtonPopUp": core.OnEndLevel(pressed.Add, "Over"); break;
            case "Continue-Popup": core.ShowContinuePopup(pressed.Add); break;
            case "settings-Popup": core.ShowSettings(pressed.Add, null); break;
            case "Results-Popup":
                Vars(("Score", 0), ("Coins", 0), ("StartingCoins", 0));
                core.ShowResultsPopup(pressed.Add);
                break;
        }
    }

    [Fact]
    public void RegistrationPopupHandsOnTypedTextAndPressesAndStaysUpUntilHideInput()
    {
        var typed = new List<string>();
        PopupCore.instance.ShowRegistration(pressed.Add, typed.Add);
        var popup = (GoodPopupInput)manager.currentPopup;
        Assert.Equal("REGISTER NOW AND GET A BONUS GIFT!", Text(popup, "Body"));
        Assert.Equal("Enter   Mobile   Number", Text(popup, "Input/Label"));
        Assert.True(Decor("overlay").activeSelf);

        popup.input.value = "09171234567";
        Press(popup, 0);
        // ChangeInputPopupStatus writes the Status label. The pressed button is reported, but the
        // popup is still current and the map still locked after 0.5 s.
        manager.ChangeInputPopupStatus("INVALID MOBILE NUMBER");
        Host.Seconds(0.5f);
        Assert.Equal(new[] { "09171234567" }, typed);
        Assert.Equal(new[] { 0 }, pressed);
        Assert.Same(popup, manager.currentPopup);
        Assert.Equal("INVALID MOBILE NUMBER", Text(popup, "Status"));
        Assert.True(Locked);

        // Only HideInput closes the registration popup, hiding its overlay and unlocking the map.
        manager.HideInput();
        Assert.Null(manager.currentPopup);
        Assert.False(popup.gameObject.activeSelf || Decor("overlay").activeSelf);
        Assert.False(Locked);
    }

    [Fact]
    public void VerificationPopupHandsOnTheCodeTheTermsToggleAndEachButton()
    {
        var typed = new List<string>();
        var ticked = new List<bool>();
        PopupCore.instance.ShowVerification(pressed.Add, typed.Add, ticked.Add);
        var popup = (GoodPopupVerify)manager.currentPopup;
        Assert.Equal(new[] { "Resend Code", "Submit" }, new[] { Text(popup, "Button0/Label"), Text(popup, "Button1/Label") });
        popup.input.value = "1234";
        // Two toggle clicks report true and then false. Buttons 1 and 2 are both reported, and the
        // popup stays up.
        popup.toggle.gameObject.SendMessage("OnClick");
        popup.toggle.gameObject.SendMessage("OnClick");
        Press(popup, 1);
        Press(popup, 2);
        Assert.Equal(new[] { "1234" }, typed);
        Assert.Equal(new[] { true, false }, ticked);
        Assert.Equal(new[] { 1, 2 }, pressed);
        Assert.Same(popup, manager.currentPopup);
    }

    [Fact]
    public void InputPopupHandsOnTypedTextAndHideInputClosesIt()
    {
        var typed = new List<string>();
        manager.ShowInputPopup("Name?", "OK", "Your name", "", typed.Add);
        var popup = (GoodPopupInput)manager.currentPopup;
        // The typed text is handed on as soon as the value is set, with no button pressed.
        popup.input.value = "Ana";
        Assert.Equal(new[] { "Ana" }, typed);
        manager.HideInput();
        Assert.Null(manager.currentPopup);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void HideInputLeavesAPopupWithoutInputAndChangeInputPopupStatusIgnoresIt()
    {
        PopupCore.instance.ShowGenericError("Body", "OK", pressed.Add);
        // Neither call is expected to affect a popup that has no input field.
        manager.ChangeInputPopupStatus("x");
        manager.HideInput();
        Assert.True(manager.currentPopup.gameObject.activeSelf);
    }

    [Fact]
    public void ASecondPopupWhileOneIsUpOrClosingIsDropped()
    {
        var other = new List<int>();
        // While First is up, every other show call is dropped, and so is one made after First is
        // pressed and is closing. Nothing reaches other, and only one started event fires.
        PopupCore.instance.ShowGeneric1ButtonPopup("First", "Body", "OK", pressed.Add);
        GoodPopupWindow first = manager.currentPopup;
        PopupCore.instance.ShowGeneric2ButtonPopup("Second", "Body", "A", "B", other.Add);
        manager.ShowConfirmationPopup("Body", "Third", "A", "B", other.Add);
        PopupCore.instance.ShowRegistration(other.Add, null);
        manager.ShowGenericPopup("GemContinue-Popup", other.Add);
        Assert.Same(first, manager.currentPopup);
        Press(first, 0);
        PopupCore.instance.ShowGeneric2ButtonPopup("Second", "Body", "A", "B", other.Add);
        Host.Seconds(0.35f);
        Assert.Null(manager.currentPopup);
        Assert.Equal(new[] { 0 }, pressed);
        Assert.Empty(other);
        Assert.Single(events);
    }

    [Fact]
    public void NotificationHidesItselfThroughItsExitTweenAfterItsSecondsAndDropsASecondMeanwhile()
    {
        PopupCore.instance.ShowInstructionNotification("Rescue the team!", 1f);
        // This second notification, sent while the first is still up, is dropped.
        PopupCore.instance.ShowInstructionNotification("Second", 1f);
        var notice = Object.FindObjectOfType<GoodPopupNotification>();
        Assert.Equal("Rescue the team!", Text(notice, "Body"));
        Assert.True(Locked);
        Assert.True(manager.HasTimedPopup);
        // The 1 s notification is still visible at 1.1 s and gone by 1.35 s, after its exit tween,
        // and the map unlocks along with it. The same notification object then shows the next
        // text.
        Host.Seconds(1.1f);
        Assert.True(notice.gameObject.activeSelf);
        Host.Seconds(0.25f);
        Assert.False(notice.gameObject.activeSelf);
        Assert.False(manager.HasTimedPopup);
        Assert.False(Locked);
        PopupCore.instance.ShowInstructionNotification("Again", 1f);
        Assert.Equal("Again", Text(notice, "Body"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LoadingPopupLocksTheMapAndHidingItStopsTheBackendTimeout(bool hide)
    {
        // With a 0.5 s timeout, a loading popup left up is expected to give way to a Connection
        // Error popup by 0.6 s. Hiding it first unlocks the map at once, and no error follows.
        BackendController.Instance.timeOutDuration = 0.5f;
        manager.ShowLoadingPopup();
        var loading = Object.FindObjectOfType<GoodPopupLoading>();
        Assert.True(Locked);
        if (hide)
        {
            manager.HideLoadingPopup();
            Assert.False(loading.gameObject.activeSelf || Locked);
        }
        Host.Seconds(0.6f);
        Assert.False(loading.gameObject.activeSelf);
        Assert.Equal(hide ? null : "Connection Error", manager.currentPopup == null ? null : Text(manager.currentPopup, "Title"));
    }

    [Fact]
    public void ATitledPopupTakesThePlaceOfTheLoadingPopup()
    {
        manager.ShowLoadingPopup();
        var loading = Object.FindObjectOfType<GoodPopupLoading>();
        // A titled popup hides the loading popup, and the map stays locked because the new popup
        // is up.
        PopupCore.instance.ShowGeneric1ButtonPopup("Title", "Body", "OK", pressed.Add);
        Assert.False(loading.gameObject.activeSelf);
        Assert.True(Locked);
    }

    [Fact]
    public void EndScreenShowsItsColliderAgainASecondAfterItIsEnabled()
    {
        var holder = new GameObject("EndScreen");
        // The component is added while the object is inactive, so its fields are set before it is
        // enabled. Enabling hides the collider, which shows again after about a second.
        holder.SetActive(false);
        var screen = holder.AddComponent<GoodPopupEndScreen>();
        screen.bigCollider = new GameObject("Collider");
        screen.alden = new GameObject("Alden");
        holder.SetActive(true);
        Assert.False(screen.bigCollider.activeSelf);
        Host.Seconds(1.1f);
        Assert.True(screen.bigCollider.activeSelf);
    }

    [Fact]
    public void DialogIsShownUpperCasedAndHidingItEndsThePopup()
    {
        // The dialog text is upper-cased, and HideDialog fires OnPopupEnded with an empty name.
        PopupCore.instance.ShowDialog("Rescue them");
        Assert.True(manager.currentDialog.gameObject.activeSelf);
        Assert.Equal("RESCUE THEM", manager.currentDialog.GetComponent<UILabel>().text);
        PopupCore.instance.HideDialog();
        Assert.False(manager.currentDialog.gameObject.activeSelf);
        Assert.Equal(new[] { "ended " }, events);
    }

    [Fact]
    public void PopupsWorkInASceneWithoutAMap()
    {
        // With the MadPanel removed, popups are still expected to open, report the press and
        // close.
        Object.DestroyImmediate(panel.gameObject);
        PopupCore.instance.ShowGeneric1ButtonPopup("Title", "Body", "OK", pressed.Add);
        Press(manager.currentPopup, 0);
        Host.Seconds(0.35f);
        Assert.Equal(new[] { 0 }, pressed);
        Assert.Null(manager.currentPopup);
    }
}
