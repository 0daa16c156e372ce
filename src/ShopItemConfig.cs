using UnityEngine;

/// <summary>
/// One item of a shop group in ShopConfig; its id is the name of its prefab.
/// </summary>
[System.Serializable]
public class ShopItemConfig
{
    /// <summary>
    /// The price tiers; each value indexes ShopConfig.prices.
    /// </summary>
    public enum PriceTier
    {
        Tier1,
        Tier2,
        Tier3,
        Tier4
    }

    public GameObject prefab;
    public PriceTier priceTier;
    public Sprite bulletIcon;
    public int itemBulletRatings;

    /// <summary>
    /// The item id that InventoryData keeps: the prefab's name.
    /// </summary>
    public string ItemId
    {
        get
        {
            return prefab.name;
        }
    }
}
