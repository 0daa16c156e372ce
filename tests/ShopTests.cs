/*
 * Tests for the shop and its confirm popup. BuildShop assembles a popup manager, the item pool, a
 * shop with its ShopConfig resource and one group display with its page. It then runs a frame so
 * that the item displays exist as children of the group. Buttons are found by child index, and a
 * purchase is confirmed with the popup's Button0 or declined with Button1. Coins, bought items and
 * equipped items are checked afterwards through PlayerData, InventoryData and PlayerPrefs.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class ShopTests : InventoryTest
{
    ShopGroupDisplay group;

    // A shop scene: the popup manager, the "Items" pool, the shop with its config, one group display on a grid and its page.
    void BuildShop(string groupId)
    {
        Scenes.BuildPopupManager();
        new GameObject("ItemsPool").AddComponent<SpawnPool>();
        var holder = new GameObject("Shop");
        // The shop stays inactive while the private group fields and the page's group are set.
        holder.SetActive(false);
        holder.AddComponent<Shop>().config = Resources.Load<ShopConfig>("ShopConfig");
        group = holder.AddComponent<ShopGroupDisplay>();
        Scenes.Set(group, "groupId", groupId);
        Scenes.Set(group, "displays", new List<ShopItemDisplay>());
        Scenes.Set(group, "grid", holder.AddComponent<UIGrid>());
        Scenes.Set(holder.AddComponent<ShopPage>(), "shopGroup", group);
        holder.SetActive(true);
        Host.Frame();
    }

    /// <summary>
    /// Children are item displays in index order. In these tests index 0 is the default item and
    /// index 1 is the 250-coin item.
    /// </summary>
    UIButton Button(int item) => group.transform.GetChild(item).GetComponent<ShopItemDisplay>().button;

    string Label(int item) => Button(item).GetComponentInChildren<UILabel>().text;

    /// <summary>
    /// Pressing the priced item opens the confirm popup, and its body text is checked before the
    /// popup is returned.
    /// </summary>
    Transform Confirm()
    {
        Press(Button(1));
        var popup = Object.FindObjectOfType<GoodPopupWindow>().transform;
        Assert.Equal("Do you wish to buy this item?", popup.Find("Body").GetComponent<UILabel>().text);
        return popup;
    }

    [Fact]
    public void BuyingThroughTheItemButtonAndTheConfirmPopupPaysBuysAndEquipsAndEquipSwitchesBack()
    {
        PlayerData.Coins = 300;
        BuildShop("Steve");
        // The grid places the second item 200 units to the right of the first.
        Assert.Equal(new Vector3(200, 0, 0), group.transform.GetChild(1).localPosition);
        Assert.Equal("EQUIPPED", Label(0));
        Assert.False(Button(0).isEnabled);
        Assert.Equal("250", Label(1));

        // Confirming pays 250 of the 300 coins, leaving 50, and equips the new item, so the old
        // one offers EQUIP.
        Press(Confirm().Find("Button0"));
        Assert.Equal("EQUIPPED", Label(1));
        Assert.Equal("EQUIP", Label(0));
        Reload();
        Assert.Equal(50, PlayerData.Coins);
        Assert.Equal("Spread", InventoryData.GetEquipped("Steve"));

        // Pressing EQUIP on the already-owned default item switches back at no cost.
        Press(Button(0));
        Assert.Equal("EQUIPPED", Label(0));
        Assert.Equal("EQUIP", Label(1));
        Reload();
        Assert.Equal("Default", InventoryData.GetEquipped("Steve"));
    }

    [Fact]
    public void AnsweringNoLeavesCoinsAndInventoryAsTheyWere()
    {
        PlayerData.Coins = 300;
        BuildShop("Steve");
        Press(Confirm().Find("Button1"));
        Assert.Equal(300, PlayerData.Coins);
        Assert.False(InventoryData.IsBought("Spread", "Steve"));
        Assert.Equal("250", Label(1));
        // Declining writes no "Coins" key at all.
        Assert.False(PlayerPrefs.HasKey("Coins"));
    }

    [Theory, InlineData(249, false), InlineData(250, true)]
    public void ShopPageEvaluateEnablesThePriceButtonFromCoinsEqualToThePrice(int coins, bool affordable)
    {
        BuildShop("Mark");
        // Before any coins are set the priced button is disabled. Evaluate re-checks it against
        // the current coins.
        Assert.False(Button(1).isEnabled);
        PlayerData.Coins = coins;
        group.GetComponent<ShopPage>().Evaluate();
        // At 249 coins, one below the price, the button stays grey with no click handler. At 250
        // it turns green with one handler.
        Assert.Equal(affordable, Button(1).isEnabled);
        Assert.Equal(affordable ? "btn_shpScrn_green" : "btn_shpScrn_grey", Button(1).normalSprite);
        Assert.Equal(affordable ? 1 : 0, Button(1).onClick.Count);
    }

    [Fact]
    public void ConfirmingAnItemTheInventoryAlreadyHoldsTakesNoCoins()
    {
        PlayerData.Coins = 300;
        BuildShop("Steve");
        InventoryData.Bought("Spread", "Steve");
        Press(Confirm().Find("Button0"));
        // When the item is already owned, confirming takes nothing from the 300 coins.
        Assert.Equal(300, PlayerData.Coins);
    }

    [Theory, InlineData(249, false, false), InlineData(250, true, false), InlineData(500, true, true)]
    public void CanPurchaseNeedsCoinsEqualToThePrice(int coins, bool component, bool mech)
    {
        var shop = new GameObject("Shop").AddComponent<Shop>();
        shop.config = Resources.Load<ShopConfig>("ShopConfig");
        PlayerData.Coins = coins;
        // A component needs 250 coins. A mech is not affordable at 250 but is at 500.
        Assert.Equal(component, shop.CanPurchaseComponent());
        Assert.Equal(mech, shop.CanPurchaseMech());
    }

    [Fact]
    public void CanPurchaseSkipsOwnedComponentsAndEquippedMechs()
    {
        var shop = new GameObject("Shop").AddComponent<Shop>();
        shop.config = Resources.Load<ShopConfig>("ShopConfig");
        PlayerData.Coins = 5000;
        foreach (string groupId in new[] { "Steve", "Mark", "Jamie", "John", "Bert", "Mech" })
        {
            // Buying Spread for each pilot group and Mech_Missiles for the mech group leaves
            // nothing to buy, even with 5000 coins.
            InventoryData.Bought(groupId == "Mech" ? "Mech_Missiles" : "Spread", groupId);
        }
        InventoryData.Equip("Mech_Missiles", false, "Mech");
        Assert.False(shop.CanPurchaseComponent());
        Assert.False(shop.CanPurchaseMech());
    }
}
