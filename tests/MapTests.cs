/*
 * Tests the level-select map built by Scenes.BuildMap after a backend object is instantiated. It
 * covers the boss name and fight button for each chosen level, the rate-prompt rules read from
 * PlayerPrefs, the delayed subscription registration check, the daily gem announcement, settings
 * popup actions, the map loader delay and drag stopping. Popups are read through
 * GoodPopupManager's current popup and pressed by sending OnClick to a button chosen by index.
 */
using System.Linq;
using Elnovex;
using MadLevelManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PrefsKeyNames;

public class MapTests : GameTest
{
    // The backend as the title left it (started), then the map scene.
    static V5MapController Map(bool subsActivated = false)
    {
        CreateStaticClass.InstanstiatePrefab("BackendController");
        // The subscription flag is forced off across the first frame and only then set to the
        // requested value, so whatever the backend does on that frame sees it off.
        BackendController.Instance.IsSubsActivated = false;
        Host.Frame();
        BackendController.Instance.IsSubsActivated = subsActivated;
        return Scenes.BuildMap();
    }

    /// <summary>
    /// Null when no popup is showing.
    /// </summary>
    static string Popup => GoodPopupManager.instance.currentPopup?.name;

    static void Press(int button) => GoodPopupManager.instance.currentPopup.Buttons[button].gameObject.SendMessage("OnClick");

    // With Level Select and Level01, four levels are open.
    static void UnlockFourLevels()
    {
        new[] { "Level02", "Level03", "Level04" }.ToList().ForEach(level => MadLevelProfile.SetLocked(level, false));
    }

    [Fact]
    public void ChoosingAnIconAndPressingFightLoadsThatLevel()
    {
        var map = Map();
        map.fightContainer.SetActive(false);
        Assert.Equal("skull Castle", map.bossname.text);
        Assert.True(map.fight.isEnabled);
        // Over 0.6 s the hidden fight container reappears, and the label changes from "skull
        // Castle" to "skullcastle".
        Host.Seconds(0.6f);
        Assert.True(map.fightContainer.activeSelf);
        Assert.Equal("skullcastle", map.bossname.text);

        map.madlevelLayout.Activate(GameObject.Find("Level05").GetComponent<MadLevelIcon>());
        Assert.Equal("boss06", map.bossname.text);
        // Fight loads the activated icon's level and makes it MadLevel's current level.
        map.fight.gameObject.SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("Level05", SceneManager.GetActiveScene().name);
        Assert.Equal("Level05", MadLevel.currentLevelName);
    }

    [Fact]
    public void CompletedFirstLevelLeavesFightOffUntilKnownBossIsPicked()
    {
        var map = Map();
        map.level = "Level01";
        // After Level01 is completed and the map is re-enabled, it shows "Select Level" with fight
        // off. An unknown boss name keeps fight off, and a list in which boss12 is known enables
        // it.
        map.CompleteLevel();
        map.gameObject.SetActive(false);
        map.gameObject.SetActive(true);
        Assert.Equal("Select Level", map.bossname.text);
        Assert.False(map.fight.isEnabled);
        map.ChangeSprite("nobody");
        Assert.False(map.fight.isEnabled);
        map.ChangeSprite("boss09,nobody,boss12");
        Assert.Equal("boss12", map.bossname.text);
        Assert.True(map.fight.isEnabled);

        // Reset then brings back the initial boss name and an enabled fight button after the map
        // is re-enabled.
        map.Reset();
        map.gameObject.SetActive(false);
        map.gameObject.SetActive(true);
        Assert.Equal("skull Castle", map.bossname.text);
        Assert.True(map.fight.isEnabled);
    }

    // prefs: the values of the keys below, -1 for absent.
    [Theory]
    [InlineData(false, -1, -1, -1, -1, -1)]
    [InlineData(true, 1, -1, -1, -1, -1)]
    [InlineData(true, -1, 2, -1, -1, -1)]
    [InlineData(true, 1, -1, 1, -1, -1)]
    [InlineData(true, -1, 4, 1, 3, -1)]
    [InlineData(false, -1, 3, 1, 3, -1)]
    [InlineData(false, 1, 3, 1, 1, 1)]
    public void RatePromptRules(bool prompts, params int[] prefs)
    {
        var keys = new[] { GOT_GOOD_REWARD, BOSS_CLEARED, SHOWN_RATE_POPUP,
            LAST_BOSS_CLEARED_LEVEL_NO, DID_RATE };
        // A value of -1 leaves its key unset; the other values are stored in key order.
        keys.Zip(prefs).Where(p => p.Second >= 0).ToList().ForEach(p => PlayerPrefs.SetInt(p.First, p.Second));
        Map();
        Host.Frame();
        // In these cases a prompt follows a good reward, or a cleared boss level above the last
        // one recorded. An equal recorded level or DID_RATE suppresses it.
        Assert.Equal(prompts ? "Rate-popup" : null, Popup);
        if (prompts)
        {
            Assert.False(PlayerPrefs.HasKey(GOT_GOOD_REWARD));
            Assert.Equal(1, PlayerPrefs.GetInt(SHOWN_RATE_POPUP));
            // A shown prompt removes the reward flag, marks the popup as shown and records the
            // cleared level as the last one.
            Assert.Equal(PlayerPrefs.GetInt(BOSS_CLEARED), PlayerPrefs.GetInt(LAST_BOSS_CLEARED_LEVEL_NO));
        }
    }

    [Fact]
    public void RatingFromPromptIsRememberedAndGivesTheMapItsInputBack()
    {
        PlayerPrefs.SetInt(GOT_GOOD_REWARD, 1);
        Map();
        Host.Frame();
        // The prompt blocks map input until a button is pressed; button 0 rates, which UniRate
        // counts once.
        Assert.True(MadPanel.UniqueOrNull().ignoreInput);
        Press(0);
        Assert.Equal(1, PlayerPrefs.GetInt(DID_RATE));
        Assert.Equal(1, UniRate.Instance.rateRequests);
        Assert.False(MadPanel.UniqueOrNull().ignoreInput);
    }

    // With four levels open and no number saved, the delayed check asks for registration.
    [Theory]
    [InlineData(true, 1, false, true)]
    [InlineData(false, 1, false, false)]
    [InlineData(true, 0, false, false)]
    [InlineData(true, 1, true, false)]
    public void SubscriptionCheckIsDelayedAndOnlyWhenActivatedInPhilippinesNotYetDone(bool activated, int inPhilippines, bool done, bool checks)
    {
        UnlockFourLevels();
        PlayerPrefs.SetInt(USER_IN_PH, inPhilippines);
        Map(activated);
        BackendController.Instance.initSubCheckDone = done;
        // Nothing shows at 0.3 s. At 0.4 s the popup appears only when subscriptions are
        // activated, the user is in the Philippines and the check is not already done; in every
        // case the done flag reads false afterward.
        Host.Seconds(0.3f);
        Assert.Null(Popup);
        Host.Seconds(0.1f);
        Assert.Equal(checks ? "Register-Popup" : null, Popup);
        Assert.False(BackendController.Instance.initSubCheckDone);
    }

    [Fact]
    public void DailyGemsAreAnnouncedOnceAndCollectingStartsTheSubscriptionCheck()
    {
        UnlockFourLevels();
        Map(true);
        BackendController.Instance.dailyGemRewardCnt = 5;
        Host.Frame();
        Assert.Equal("Generic-1Button", Popup);
        Assert.Equal("YOU HAVE RECEIVED 5 GEMS.", GameObject.Find("Body").GetComponent<UILabel>().text);
        // The announcement clears the gem count to 0, and closing the popup starts the
        // registration check within 0.4 s.
        Assert.Equal(0, BackendController.Instance.dailyGemRewardCnt);
        Press(0);
        Host.Seconds(0.4f);
        Assert.Equal("Register-Popup", Popup);
    }

    [Theory]
    [InlineData(0, "")]
    [InlineData(1, "Credits")]
    public void SettingsContinueHidesThePopupAndExitLoadsCredits(int button, string scene)
    {
        var map = Map();
        Host.Frame();
        map.Settings();
        Assert.Equal("settings-Popup", Popup);
        // Button 0 continues, hiding the popup and leaving the scene unchanged; button 1 loads
        // Credits.
        Press(button);
        Host.Seconds(0.4f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        if (button == 0)
        {
            Assert.Null(Popup);
        }
    }

    [Fact]
    public void MapLoaderOpensLevelSelectAfterOneSecond()
    {
        new GameObject("Loader").AddComponent<MapLoader>();
        // MapScene loads between 0.9 s and 1.1 s after the loader starts.
        Host.Seconds(0.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("MapScene", true)]
    [InlineData("Level01", false)]
    public void DragListenerStopsMapDraggingWhileEnabledOnlyOnTheMap(string scene, bool stops)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        var drag = new GameObject("Drag").AddComponent<MadDragStopDraggable>();
        var listener = new GameObject("Listener").AddComponent<MadLevelDragListener>();
        // On MapScene the new listener disables the draggable while it is enabled, and
        // deactivating the listener re-enables it. On Level01 neither happens.
        Assert.Equal(!stops, drag.enabled);
        drag.enabled = false;
        listener.gameObject.SetActive(false);
        Assert.Equal(stops, drag.enabled);
    }
}
