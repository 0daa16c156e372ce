/*
 * Tests the mystery box popup, which the backend opens through its InitiateMysteryBox coroutine,
 * against the ServerTest backend and server. Open drives one box from start to finish. It checks
 * that the MysteryBox world variable is used up, presses the box button, and waits until Continue
 * appears once the reward is shown. Around that helper, the tests check what Continue does based
 * on the stage's last pressed button, and where the reward comes from when a subscriber's server
 * answers, is stopped or never replies. A final test checks the odds of the local roll.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using DarkTonic.CoreGameKit;
using NodeCanvas.StateMachines;
using UnityEngine;
using Xunit;
using Reward = BackendController.ItemReward;

public class MysteryBoxTests : ServerTest
{
    readonly StagePopupAdapter stage;

    /// <summary>
    /// Each test starts with one box owed and a stage whose FSM owner records the events it is
    /// sent.
    /// </summary>
    public MysteryBoxTests()
    {
        Title(false);
        Vars(("MysteryBox", 1));
        stage = new GameObject("Stage").AddComponent<StagePopupAdapter>();
        stage.owner = stage.gameObject.AddComponent<FSMOwner>();
    }

    // Started as the stage's end popups start it; the box is pressed and its reward shown.
    GameObject Open()
    {
        backend.StartCoroutine("InitiateMysteryBox");
        var box = Shown("MysteryBox-Popup");
        var okay = box.transform.Find("Continue").gameObject;
        Host.Frame();
        // Opening the popup is expected to drop the owed count from 1 to 0, and the pressed box
        // button hides itself.
        Assert.Equal(0, WorldVariableTracker.GetWorldVariable("MysteryBox").CurrentIntValue);
        Assert.False(okay.activeSelf);
        Press(box, 0);
        Assert.False(box.Buttons[0].gameObject.activeSelf);
        Until(() => okay.activeSelf);
        return okay;
    }

    [Fact]
    public void APressedBoxGrantsAndSavesARollAndOkayRestartsAndTheNextBoxStartsClosed()
    {
        var okay = Open();
        int coins = PlayerPrefs.GetInt("Coins"), gems = PlayerPrefs.GetInt("Gems");
        // A local roll grants exactly one of 25 coins, 100 coins or 1 gem, and the amount is saved
        // to PlayerPrefs and matches PlayerData.
        Assert.Contains((coins, gems), new[] { (25, 0), (100, 0), (0, 1) });
        Assert.Equal(coins, PlayerData.Coins);
        okay.SendMessage("OnClick");
        // With no last button set, Continue sends Restart to the stage. The second Open then
        // checks that the next box starts with Continue hidden again.
        Assert.Equal(new List<string> { "Restart" }, stage.owner.sentEvents);
        Until(() => !popups.HasActivePopup);
        Open();
    }

    [Fact]
    public void OkayAfterExitLeavesForTheLevelSelect()
    {
        var loader = new GameObject("SceneLoader");
        loader.SetActive(false);
        loader.AddComponent<SceneLoader>().sceneActionGroups = new List<SceneLoaderGroup> { new SceneLoaderGroup { actions = new List<SceneLoadAction>() } };
        Scenes.Set(loader.AddComponent<DestroyArea>(), "center", new GameObject("Center").AddComponent<BoxCollider2D>());
        loader.SetActive(true);
        // With the last button set to 1, Continue is expected to load Level Select instead of
        // restarting, so the FSM gets no event.
        stage.lastButtonPressed = 1;
        Open().SendMessage("OnClick");
        Until(() => MadLevelManager.MadLevel.currentLevelName == "Level Select");
        Assert.Empty(stage.owner.sentEvents);
    }

    [Theory]
    [InlineData("answers")]
    [InlineData("is down")]
    [InlineData("is silent")]
    public void ASubscriberGetsTheServersRealWorldPrizeElseALocalRoll(string serverState)
    {
        bool reachable = serverState == "answers";
        PlayerData.ImportProfile(5);
        backend.CheckUnlockLevelsCount();
        PlayerPrefs.SetString(PrefsKeyNames.MOBILE_ID_NO, Number);
        server.Subscribe(Number);
        server.RealWorldPrizes = 1;
        var silent = new TcpListener(IPAddress.Loopback, 0);
        if (!reachable)
        {
            server.Stop();
        }
        // In the silent case, subsUrl points at a local listener that accepts connections but
        // never replies, with a 0.5 s timeout. In the down case, the server is simply stopped.
        if (serverState == "is silent")
        {
            silent.Start();
            backend.subsUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
            backend.timeOutDuration = 0.5f;
        }
        Open();
        silent.Stop();
        // Only a reachable server gives the real-world prize. That prize grants no coins or gems
        // and uses up the server's single prize; otherwise a local roll grants currency.
        Assert.Equal(reachable, backend.itemReward == Reward.REAL_WORLD);
        Assert.Equal(reachable, PlayerData.Coins + PlayerData.Gems == 0);
        Assert.Equal(reachable ? 0 : 1, server.RealWorldPrizes);
    }

    [Fact]
    public void TheLocalRollKeepsItsOdds()
    {
        backend.StartCoroutine("InitiateMysteryBox");
        Shown("MysteryBox-Popup");
        var rolls = new Dictionary<Reward, int>();
        // Over 1000 rolls, 25 coins should come up about 700 times, 1 gem about 200 and 100 coins
        // about 100; the ranges leave room for chance.
        for (int i = 0; i < 1000; i++)
        {
            backend.RollReward(false);
            rolls[backend.itemReward] = rolls.GetValueOrDefault(backend.itemReward) + 1;
        }
        Assert.Equal(3, rolls.Count);
        Assert.InRange(rolls[Reward.COINS_CNT25], 620, 780);
        Assert.InRange(rolls[Reward.GEMS_CNT1], 140, 260);
        Assert.InRange(rolls[Reward.COINS_CNT100], 55, 145);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsKeyNames.GOT_GOOD_REWARD));
    }
}
