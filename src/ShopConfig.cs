using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shop config.
/// </summary>
[System.Serializable]
public class ShopConfig : ScriptableObject
{
    /// <summary>
    /// The prices.
    /// </summary>
	public List<int> prices;

    /// <summary>
    /// The steve items.
    /// </summary>
    public List<ShopItemConfig> steveItems;

    /// <summary>
    /// The john items.
    /// </summary>
    public List<ShopItemConfig> johnItems;

    /// <summary>
    /// The mark items.
    /// </summary>
    public List<ShopItemConfig> markItems;

    /// <summary>
    /// The jamie items.
    /// </summary>
    public List<ShopItemConfig> jamieItems;

    /// <summary>
    /// The bert items.
    /// </summary>
    public List<ShopItemConfig> bertItems;

    /// <summary>
    /// The mech items.
    /// </summary>
    public List<ShopItemConfig> mech;

    /// <summary>
    /// Prices the of tier.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="tier">Tier.</param>
    public int PriceOfTier(ShopItemConfig.PriceTier tier)
    {
        // The tier's enum value is used as the index, so prices needs one entry per tier, in enum
        // order.
        return prices[(int)tier];
    }

    /// <summary>
    /// Gets the item configs.
    /// </summary>
    /// <returns>The item configs.</returns>
    /// <param name="groupId">Group identifier.</param>
    public List<ShopItemConfig> GetItemConfigsOfGroup(string groupId)
    {
        // Ids are case-sensitive and match the InventoryData group ids. Any other id returns null.
        if (groupId == "Steve")
        {
            return steveItems;
        }
        else if (groupId == "Mark")
        {
            return markItems;
        }
        else if (groupId == "Jamie")
        {
            return jamieItems;
        }
        else if (groupId == "Bert")
        {
            return bertItems;
        }
        else if (groupId == "John")
        {
            return johnItems;
        }
        else if (groupId == "Mech")
        {
            return mech;
        }

        return null;
    }
}
