/*
 * Tests for the end-of-stage popups (continue, death, results, mystery box and instructions),
 * driven through StagePopupAdapter and its flow-graph tasks. Stage opens Level03, then adds the
 * popup manager, the backend, a loader and a destroy area. It then loads the stage scene
 * additively, makes it active and creates the world variables from defaults overridden by the
 * test's pairs. Tests press popup buttons by index, advance time, and check the FSM events sent to
 * the owner, PlayerData, PlayerPrefs, world variables and MasterAudio custom events.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using Elnovex;
using MadLevelManager;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.V5;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageEndTests : GameTest
{
    GoodPopupManager manager;
    StagePopupAdapter stage;

    List<string> Events => stage.owner.sentEvents;
    static string Text(Component popup, string path) => popup.transform.Find(path).GetComponent<UILabel>().text;
    string Label(string path) => Text(manager.currentPopup, path);
    bool Shown(string path) => manager.currentPopup.transform.Find(path).gameObject.activeSelf;
    /// <summary>
    /// Buttons are pressed by sending OnClick to the popup's button at that index.
    /// </summary>
    void Press(int index) => manager.currentPopup.Buttons[index].gameObject.SendMessage("OnClick");
    static int Var(string name) => WorldVariableTracker.GetWorldVariable(name).CurrentIntValue;
    static string Notice => Text(Object.FindObjectOfType<GoodPopupNotification>(), "Body");
    /// <summary>
    /// RunUntil reports whether the map became the active scene within the given number of frames.
    /// </summary>
    bool MapLoaded(int frames) => Host.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene", frames);

    // Level03 with loader, popups and backend; then the stage scene, active, with world variables and a boss of 1000 health.
    void Stage(string scene, params (string, int)[] vars)
    {
        MadLevel.LoadLevelByName("Level03");
        Host.Frame();
        manager = Scenes.BuildPopupManager();
        CreateStaticClass.InstanstiatePrefab("BackendController");
        BackendController.Instance.IsSubsActivated = false;
        // The loader has a single group with no actions.
        new GameObject("Loader").AddComponent<SceneLoader>().sceneActionGroups = new List<SceneLoaderGroup> { new SceneLoaderGroup { actions = new List<SceneLoadAction>() } };
        var area = new GameObject("Area");
        area.SetActive(false);
        Scenes.Set(area.AddComponent<DestroyArea>(), "center", new GameObject("Center").AddComponent<BoxCollider2D>());
        area.SetActive(true);
        SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        Host.Frame();
        // Index 1 is the stage scene just loaded additively, so objects created afterwards land in
        // it.
        SceneManager.SetActiveScene(SceneManager.GetSceneAt(1));
        new GameObject("FighterDamageEffect").AddComponent<SpriteRenderer>();
        var tracker = new GameObject("WorldVariables");
        tracker.AddComponent<LevelSettings>();
        tracker.AddComponent<MasterAudio>();
        foreach (var (name, value) in new[] { ("Continues", 0), ("Gems", 5), ("MysteryBox", 0), ("Score", 900), ("Coins", 250), ("StartingCoins", 200),
            ("BossHealth", 1000), ("BossStartingHealth", 1000), ("Pilots", 1) }.Concat(vars))
        {
            // A name that appears again finds the child already made and overwrites its starting
            // value, so the test's pairs win. For example ("Continues", 1) replaces the default 0.
            var variable = tracker.transform.Find(name)?.GetComponent<WorldVariable>() ?? new GameObject(name).AddComponent<WorldVariable>();
            variable.transform.parent = tracker.transform;
            variable.startingValue = value;
        }
        // The tracker is added only after every variable has been parented under it.
        tracker.AddComponent<WorldVariableTracker>();
        // PlayerData starts with the same gem count as the "Gems" variable.
        PlayerData.Gems = Var("Gems");
        var boss = new GameObject("Boss") { tag = "BossSpawner" };
        // The boss spawner takes its starting health from the "BossStartingHealth" variable.
        Scenes.Set(boss.AddComponent<CharacterSpawnerAdapter>(), "startingHealthVariable", "BossStartingHealth");
        stage = new GameObject("Stage").AddComponent<StagePopupAdapter>();
        stage.owner = stage.gameObject.AddComponent<FSMOwner>();
        Host.Frame();
    }

    [Fact]
    public void DeathContinueWithGemsThenResultsRunThroughThePopupButtons()
    {
        Stage("Level03Boss", ("Continues", 1));
        new ShowContinuePopup().ExecuteAction(stage, null);
        // Labels are zero-padded. Five gems show as "005", and with one continue used the price is
        // 1 + 1 = 2, shown as "02".
        Assert.Equal(new[] { "005", "02" }, new[] { Label("Gems"), Label("Price") });
        Press(1);
        Assert.Equal(new[] { "Continue" }, Events);
        // Paying 2 of the 5 gems leaves 3 in PlayerData, PlayerPrefs and the variable, and
        // "Continues" goes from 1 to 2.
        Assert.Equal(new[] { 3, 3, 2, 3 }, new[] { PlayerData.Gems, PlayerPrefs.GetInt("Gems"), Var("Continues"), Var("Gems") });
        Host.Seconds(0.4f);

        new ShowResultsPopup().ExecuteAction(stage, null);
        // The coins label shows the coins earned in the stage, 250 - 200 = 50.
        Assert.Equal(new[] { "900", "50" }, new[] { Label("Score"), Label("Coins") });
        Press(0);
        Assert.True(MadLevelProfile.IsCompleted("Level03"));
        Assert.Equal(900, PlayerPrefs.GetInt("HighScore"));
        Assert.True(Shown("NewHighScore"));
        // The map is not reached within the first 120 frames but is within the next 120.
        Assert.False(MapLoaded(120));
        Assert.True(MapLoaded(120));
    }

    [Theory]
    [InlineData(0, 1, true)]
    [InlineData(0, 0, false)]
    [InlineData(2, 2, false)]
    [InlineData(2, 3, true)]
    public void GemConditionsPriceTheNextContinueAtContinuesPlusOne(int continues, int gems, bool enough)
    {
        Stage("Level03Boss", ("Continues", continues), ("Gems", gems));
        // The price is continues + 1. With 0 continues, 1 gem is enough and 0 is not. With 2
        // continues, 3 gems are needed.
        Assert.Equal(enough, new GemsEnough().CheckCondition(null, null));
        Assert.Equal(!enough, new GemsNotEnough().CheckCondition(null, null));
    }

    [Fact]
    public void ContinueClockTimesOutToDeclineAndATapTakesHalfASecondOff()
    {
        Stage("Level03Boss");
        stage.ShowContinuePopup();
        // Tapping the timer takes half a second off the clock.
        manager.currentPopup.transform.Find("Timer").gameObject.SendMessage("OnClick");
        Host.Seconds(9.4f);
        Assert.Empty(Events);
        Host.Seconds(0.2f);
        // Nothing is sent at 9.4 s, but by 9.6 s the clock has run out and sends "NotContinue".
        // The gems and continues are left as they were.
        Assert.Equal(new[] { "NotContinue" }, Events);
        Assert.Equal(new[] { 5, 0 }, new[] { PlayerData.Gems, Var("Continues") });
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(0, 1)]
    [InlineData(1, 1)]
    public void DeathRestartOrExitOpensTheMysteryBoxFirstWhenDueAndStopsTheFailureMusic(int button, int box)
    {
        Stage("Level03Boss", ("MysteryBox", box));
        new ShowDeathPopup().ExecuteAction(stage, null);
        // The death popup is the one named "Continue-Popup".
        Assert.Equal("Continue-Popup", manager.currentPopup.name);
        Press(button);
        Host.Seconds(8.5f);
        // With no mystery box due, either button sends "Restart". With one due, the box popup
        // opens instead and no event is sent.
        Assert.Equal(box == 0 ? new[] { "Restart" } : new string[0], Events);
        Assert.Equal(box == 1 ? "MysteryBox-Popup" : null, manager.currentPopup?.name);
        Assert.DoesNotContain("LastLifeMech", MasterAudio.CustomEventsFired);
    }

    [Fact]
    public void DeathPopupLeftUpTurnsToLastLifeMusicAndExitUnloadsToTheLevelSelect()
    {
        Stage("Level03Boss");
        stage.ShowDeathPopup();
        Host.Seconds(8f);
        // Left up for 8 s, the popup fires the failure music and then the last-life music.
        Assert.Equal(new[] { "MissionFailedMech", "LastLifeMech" }, MasterAudio.CustomEventsFired);
        Press(1);
        Assert.True(MapLoaded(90));
        // Exiting loads the map within 90 frames without sending any FSM event.
        Assert.Empty(Events);
    }

    [Fact]
    public void ResultsTakeNoTiedScoreAsANewHighScore()
    {
        PlayerData.HighScore = 900;
        Stage("Level03Shooting");
        stage.ShowResultsPopup();
        // A score of 900 only ties the stored 900, so it is not shown as a new high score.
        Assert.False(Shown("NewHighScore"));
    }

    [Theory]
    [InlineData("Level03Boss", 501, "BossFightStarts")]
    [InlineData("Level03Boss", 500, "Boss at 50")]
    [InlineData("Level03Boss", 300, "Boss at 25")]
    [InlineData("Level02Shooting", 2, "GameStart")]
    [InlineData("Level02Shooting", 3, "LittleJohnJoins")]
    public void ContinueBringsBackTheMusicOfTheSceneAndBossHealth(string scene, int value, string music)
    {
        // Each case sets both variables to the same value. The boss scene reads BossHealth out of
        // the 1000 starting health, and Level02Shooting reads Pilots.
        Stage(scene, ("BossHealth", value), ("Pilots", value));
        stage.ShowContinuePopup();
        Press(1);
        // The first custom event after a continue is the music for that state. Boss health 501
        // gives "BossFightStarts", 500 "Boss at 50" and 300 "Boss at 25". Pilots 2 gives
        // "GameStart" and 3 "LittleJohnJoins".
        Assert.Equal(music, MasterAudio.CustomEventsFired.First());
    }

    [Fact]
    public void InstructionShowsAfterItsDelayNotOverAnotherNoticeAndOnlyOnce()
    {
        Stage("Level03Shooting");
        var condition = new InstructionActivateCondition { instructionId = "Boss", eventName = "Boss", instruction = "Aim at the core", delay = 0.5f, duration = 1 };
        Scenes.Set(new GameObject("Instructions").AddComponent<InstructionAdapter>(), "conditions", new List<InstructionActivateCondition> { condition });
        new ShowInstructionPopup { instruction = "Watch out", duration = 1, stage = stage }.ExecuteAction(stage, null);
        // "Boss" fires while the "Watch out" notice is up, so the instruction is not shown and the
        // condition is not marked triggered.
        LevelSettings.FireCustomEvent("Boss", Vector3.zero);
        Host.Seconds(0.6f);
        Assert.Equal("Watch out", Notice);
        Assert.False(condition.IsTriggered);

        Host.Seconds(1f);
        LevelSettings.FireCustomEvent("Boss", Vector3.zero);
        // Once the notice is gone, the 0.5 s delay holds the instruction back at 0.45 s, and it
        // appears by 0.55 s.
        Host.Seconds(0.45f);
        Assert.False(manager.HasTimedPopup);
        Host.Seconds(0.1f);
        Assert.Equal("Aim at the core", Notice);
        Host.Seconds(1.5f);
        // ShowInstruction for an instruction already shown brings up no popup.
        new ShowInstruction { instructionId = "Boss" }.ExecuteAction(stage, null);
        Host.Seconds(1f);
        Assert.False(manager.HasTimedPopup);
        // TriggerInstruction shows its text at once, with no delay.
        new TriggerInstruction { text = "Tap to shoot", duration = 1 }.ExecuteAction(stage, null);
        Assert.Equal("Tap to shoot", Notice);
    }
}
