/*
 * Checks the screen views and events recorded on the Android analytics singleton as game code
 * runs: screen names, sector tracking, level completion rewards and boss flags, player deaths and
 * weapon purchases. Each test drives the game, then compares the singleton's views or events list
 * with the exact expected strings.
 */
using System.Collections.Generic;
using NodeCanvas.Tasks.V5;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AnalyticsTests : GameTest
{
    static List<string> Events => AndroidGoogleAnalytics.instance.events;

    [Fact]
    public void ScreenViews()
    {
        new GameObject("Title").AddComponent<AnalyticsCaller>();
        new GameObject("Cinematic").AddComponent<CinematicsAnalytics>();
        Host.Frame();
        Assert.True(AndroidGoogleAnalytics.instance.isTracking && AndroidGoogleAnalytics.instance.advertisingIdCollection);
        Assert.Equal(new[] { "Title", "Cinematics (Laser Sword)" }, AndroidGoogleAnalytics.instance.views);
    }

    [Fact]
    public void SectorListKeepsSectorsAndDropsTheLastCopy()
    {
        Sector last = null;
        // Boss is left out while SECTOR B is kept, so case alone does not exclude a name, and the
        // repeated Sector A is kept as a second entry.
        foreach (string name in new[] { "Sector A", "Boss", "SECTOR B", "Sector A" })
        {
            last = new GameObject(name).AddComponent<Sector>();
            last.exitConditions = new List<ExitCondition>();
        }
        Host.Frame();
        Assert.Equal(new[] { "Sector A", "SECTOR B", "Sector A" }, AnalyticsData.Instance().activeSectors);
        last.exitConditions.Add(last.gameObject.AddComponent<ExitCondition>());
        last.OnCollisionVisible();
        Host.Frames(3);
        // Once its exit condition exists and the collision is seen, three frames remove the last
        // Sector A and leave the earlier copy.
        Assert.Equal(new[] { "Sector A", "SECTOR B" }, AnalyticsData.Instance().activeSectors);
    }

    [Theory]
    [InlineData("Level03", 3, true)]
    [InlineData("Level06", 6, false)]
    [InlineData("Level05", 0, false)]
    public void LevelCompleteRewardAndBossClear(string level, int bossCleared, bool prompt)
    {
        PlayerPrefs.SetInt("Coins", 120);
        // The reset runs while the stored coins are 120, so adding 30 more is reported as 30
        // collected coins for the level.
        new ResetAnalyticsSectorInfo().Run(new GameObject("Graph").transform, null);
        PlayerData.Coins += 30;
        AnalyticsData.LevelComplete(level, 0);
        Assert.Equal("Game Stats/Level completion/" + level + "/0|Game Stats/Collected coins for " + level + "/" + level + " coins/30"
            + (prompt ? "|Subscription/Subscription Prompt/Free Trial Ended/0" : ""), string.Join("|", Events));
        // Level03 stores 3 and also sends the trial-ended prompt event, Level06 stores 6, and
        // Level05 leaves the flag at 0.
        Assert.Equal(bossCleared, PlayerPrefs.GetInt(PrefsKeyNames.BOSS_CLEARED));
    }

    [Fact]
    public void FinalLevelSentOnce()
    {
        AnalyticsData.LevelComplete("Level25", 0);
        // Completing Level25 twice must send the first-completion event only once.
        AnalyticsData.LevelComplete("Level25", 0);
        Assert.Single(Events, e => e == "Game Stats/Final Level Complete/First completion/1");
    }

    [Fact]
    public void PlayerDeathSectorElseLevel()
    {
        SceneManager.LoadScene("Level04");
        Host.Frame();
        AnalyticsData.PlayerDeath();
        AnalyticsData.Instance().AddSector("Sector 2");
        // The first death, with no sector added, is reported under the loaded scene name, and the
        // second under the sector just added.
        AnalyticsData.PlayerDeath();
        Assert.Equal(new[] { "Game Stats/Player death/Level04/1", "Game Stats/Player death/Sector 2/1" }, Events);
    }

    [Fact]
    public void PurchasedWeaponOnce()
    {
        // Bought is true for the first purchase and false for a repeat, and only the first sends
        // an event.
        Assert.True(InventoryData.Bought("Spread", "Steve") && !InventoryData.Bought("Spread", "Steve"));
        Assert.Equal(new[] { "Game Stats/Item Bought/Spread/1" }, Events);
    }
}
