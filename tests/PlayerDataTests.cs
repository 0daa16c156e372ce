/*
 * Tests saved player data: coins, gems, high score, the level-progress profile, JSON export and
 * import, and per-character inventory groups. InventoryTest.Reload resets the in-memory values,
 * with coins, gems and highscore set to -1 and inventory groups set to null. The tests call it
 * after a save to tell saved changes from ones that were only held in memory. Cheat buttons are
 * driven through real UIButton clicks, and export and import are checked key by key.
 */
using System;
using System.Linq;
using MadLevelManager;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Reload drops every cache and rereads the saved file.
/// </summary>
public abstract class InventoryTest : GameTest
{
    protected static void Reload()
    {
        PlayerPrefs.Folder = PlayerPrefs.Folder;
        PlayerData.coins = PlayerData.gems = PlayerData.highscore = -1;
        InventoryData.inventoryGroups = null;
    }

    protected static void Press(Component button)
    {
        button.gameObject.SendMessage("OnClick");
    }
}

public class PlayerDataTests : InventoryTest
{
    /// <summary>
    /// Wires a new UIButton to call the named method on target through an EventDelegate, then
    /// clicks it, so the cheat runs as a button press would run it.
    /// </summary>
    static void Press(MonoBehaviour target, string method)
    {
        var button = new GameObject(method).AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(target, method));
        Press(button);
    }

    [Fact]
    public void CheatButtonsAddAndSaveCoinsAndGemsAndResetTheInventory()
    {
        var cheats = new GameObject("Cheats").AddComponent<CheatAdapter>();
        InventoryData.Bought("Spread", "Steve");
        InventoryData.Equip("Spread", true, "Steve");
        InventoryData.Save();
        Press(cheats, "Add100Coins");
        Press(cheats, "Add100Coins");
        Press(cheats, "Add1Gems");
        Press(cheats, "ResetInventory");
        Reload();
        // Two +100 presses from 0 give 200 coins. The reset is expected to drop both the bought
        // and the equipped Spread, and the values read back after Reload show every change was
        // saved.
        Assert.Equal(200, PlayerData.Coins);
        Assert.Equal(1, PlayerData.Gems);
        Assert.Equal("Default", InventoryData.GetEquipped("Steve"));
        Assert.False(InventoryData.IsBought("Spread", "Steve"));
    }

    [Fact]
    public void DataDemoExportThenImportBringsBackTheSavedStateAndReloadsTheLevel()
    {
        SceneManager.LoadScene("MapScene");
        Host.Frame();
        var demo = new GameObject("Demo").AddComponent<DataDemo>();
        PlayerData.Coins = 120;
        PlayerData.Gems = 7;
        PlayerData.HighScore = 900;
        demo.Buy();
        demo.Equip();
        demo.Save01();
        demo.ImportProfile();
        demo.DatabaseExport();

        // Everything is cleared and the profile set to 1 before import, so the checks below can
        // only pass if the import restores the exported state.
        PlayerData.Coins = PlayerData.Gems = PlayerData.HighScore = 0;
        InventoryData.Reset();
        PlayerData.ImportProfile(1);
        demo.DatabaseImport();
        Host.Frame();
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // checks that reloading the scene removed the demo object.
        Assert.True(demo == null);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 120, 7, 900 }, new[] { PlayerData.Coins, PlayerData.Gems, PlayerData.HighScore });
        Assert.Equal("magnum1", InventoryData.GetEquipped("Steve"));
        Assert.Equal(3, PlayerData.ExportProfile());
    }

    [Fact]
    public void ExportWritesShortKeysAndImportReadsThem()
    {
        PlayerData.Coins = 40;
        PlayerData.Gems = 3;
        PlayerData.HighScore = 500;
        PlayerData.ImportProfile(5);
        var json = JObject.Parse(PlayerData.Export());
        // Export writes five keys: c for coins, g for gems, s for high score, p for the profile,
        // and i for the inventory JSON string as saved under inventory_groups.
        Assert.Equal(new[] { "c", "g", "i", "p", "s" }, json.Properties().Select(p => p.Name).OrderBy(n => n));
        Assert.Equal(new[] { 40, 3, 500, 5 }, new[] { "c", "g", "s", "p" }.Select(k => (int)json[k]));
        Assert.Equal(PlayerPrefs.GetString("inventory_groups"), (string)json["i"]);

        json["c"] = 9;
        json["p"] = 2;
        // In this inventory, e [1] marks index 1 of Bought, which is Spread, as equipped. Keys
        // left alone, such as s, keep their values on import.
        json["i"] = "{\"g\":[{\"g\":\"Steve\",\"b\":[\"Default\",\"Spread\"],\"e\":[1]}]}";
        PlayerData.Import(json.ToString());
        Assert.Equal(9, PlayerData.Coins);
        Assert.Equal(500, PlayerData.HighScore);
        Assert.Equal(2, PlayerData.ExportProfile());
        Assert.Equal("Spread", InventoryData.GetEquipped("Steve"));
    }

    [Theory, InlineData(1), InlineData(3), InlineData(26)]
    public void ImportProfileLocksFromTheFirstLockedLevelAndCompletesThoseBeforeTheLastOpenOne(int firstLocked)
    {
        // For firstLocked 3, levels 1 and 2 are open and level 1 is completed, while 3 to 25 are
        // locked. A value of 1 locks every level. A value of 26 opens all 25 and completes 1 to
        // 24. In each case ExportProfile gives the number back.
        PlayerData.ImportProfile(firstLocked);
        var levels = MadLevelConfiguration.GetActive().levels.Where(l => l.type == MadLevel.Type.Level).ToList();
        Assert.Equal(25, levels.Count);
        for (int number = 1; number <= levels.Count; number++)
        {
            Assert.Equal(number >= firstLocked, MadLevelProfile.IsLocked(levels[number - 1].name));
            Assert.Equal(number < firstLocked - 1, MadLevelProfile.IsCompleted(levels[number - 1].name));
        }
        Assert.Equal(firstLocked, PlayerData.ExportProfile());
    }

    [Fact]
    public void InventoryDefaultsAreSavedOnceAndOnlySavedChangesComeBack()
    {
        // Nothing is saved at the start. The six default groups equip Default, except Mech, which
        // equips its first bought item.
        Assert.False(PlayerPrefs.HasKey("inventory_groups"));
        Assert.Equal(new[] { "Steve", "Mark", "Jamie", "John", "Bert", "Mech" }, InventoryData.InventoryGroups.Select(g => g.GroupId));
        Assert.All(new[] { "Steve", "Mark", "Jamie", "John", "Bert" }, g => Assert.Equal("Default", InventoryData.GetEquipped(g)));
        Assert.Equal(InventoryData.InventoryGroups[5].Bought[0], InventoryData.GetEquipped("Mech"));
        Assert.True(InventoryData.Bought("Spread", "Mark"));
        // A purchase made without Save is lost on Reload; after Save, it comes back.
        Reload();
        Assert.False(InventoryData.IsBought("Spread", "Mark"));
        InventoryData.Bought("Spread", "Mark");
        InventoryData.Save();
        Reload();
        Assert.True(InventoryData.IsBought("Spread", "Mark"));
    }

    [Fact]
    public void BoughtRefusesAnItemTheGroupAlreadyOwns()
    {
        // Bought returns false for an item the group already owns, whether it was owned by default
        // or bought earlier, and it leaves the list unchanged. Each group keeps its own list.
        Assert.False(InventoryData.Bought("Default", "Steve"));
        Assert.True(InventoryData.Bought("Spread", "Steve"));
        Assert.False(InventoryData.Bought("Spread", "Steve"));
        Assert.Equal(new[] { "Default", "Spread" }, InventoryData.InventoryGroups[0].Bought);
        Assert.False(InventoryData.IsBought("Spread", "Mark"));
    }

    [Fact]
    public void CallsWithoutAGroupGoToSteve()
    {
        // With no group given, these calls act on Steve.
        Assert.True(InventoryData.Bought("Spread"));
        InventoryData.Equip("Spread", true);
        Assert.True(InventoryData.IsBought("Spread") && InventoryData.IsEquipped("Spread"));
        Assert.Equal("Spread", InventoryData.GetEquipped("Steve"));
    }

    [Fact]
    public void EquipAddedStacksSlotsAndEquipSingleReplacesThem()
    {
        var mech = InventoryData.InventoryGroups.Find(g => g.GroupId == "Mech");
        string starter = mech.GetEquippedAt(0);
        InventoryData.Bought("Mech_Missiles", "Mech");
        Assert.False(InventoryData.HasSpecialEquipped());
        // Equipping with false adds the item in the next slot, beside the starter, which stays the
        // primary equipped item and makes HasSpecialEquipped true.
        InventoryData.Equip("Mech_Missiles", false, "Mech");
        Assert.True(InventoryData.HasSpecialEquipped());
        Assert.Equal("Mech_Missiles", mech.GetEquippedAt(1));
        Assert.Equal(starter, InventoryData.GetEquipped("Mech"));

        // Equipping with true replaces the slots, so only the new item is equipped.
        InventoryData.Equip("Mech_Missiles", true, "Mech");
        Assert.False(InventoryData.HasSpecialEquipped());
        Assert.Equal("Mech_Missiles", InventoryData.GetEquipped("Mech"));
        Assert.False(InventoryData.IsEquipped(starter, "Mech"));
    }
}
