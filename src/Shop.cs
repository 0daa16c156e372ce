/*
 * Holds the shop configuration in a scene-wide static and answers whether the player can afford
 * anything. Awake stores the most recently awakened Shop in instance, so Instance stays null until
 * some Shop has run Awake; ShopGroupDisplay reads it from Start and relies on that order. Both
 * checks walk the configured item lists, skip what the player already has, and compare coins with
 * the tier price.
 */
using PathologicalGames;
using UnityEngine;
using Elnovex;
using UnityEngine.Events;

public class Shop : MonoBehaviour 
{

    [SerializeField] public ShopConfig config;
    [SerializeField] public Transform itemPrefab;

    public static Shop instance;
    public static Shop Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }
	void Start () 
    {
		
	}
	
	void Update () 
    {
	
	}

    void OnDisable()
    {

    }

    /// <summary>
    /// True when some mech the player is not already using costs no more than the coin balance.
    /// </summary>
    public bool CanPurchaseMech()
    {
        foreach (ShopItemConfig item in config.mech)
        {
            // Mechs are skipped when equipped as special rather than when bought, so an owned but
            // unequipped mech still counts.
            if(InventoryData.IsSpecialEquipped(item.prefab.name))
            {
                continue;
            }
            if(PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }
        return false;
    }

    public bool CanPurchaseComponent()
    {
        // Returns at the first affordable item. The five loops differ only in which list they read
        // and which group name they pass to IsBought.
        foreach (ShopItemConfig item in config.steveItems)
        {
            if (InventoryData.IsBought(item.prefab.name, "Steve"))
                continue;

            // Coins equal to the price are enough, as in ShopGroupDisplay.Evaluate.
            if (PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }
        foreach (ShopItemConfig item in config.bertItems)
        {
            if (InventoryData.IsBought(item.prefab.name, "Bert"))
                continue;

            if (PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }
        foreach (ShopItemConfig item in config.markItems)
        {
            if (InventoryData.IsBought(item.prefab.name, "Mark"))
                continue;

            if (PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }
        foreach (ShopItemConfig item in config.jamieItems)
        {
            if (InventoryData.IsBought(item.prefab.name, "Jamie"))
                continue;

            if (PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }
        foreach (ShopItemConfig item in config.johnItems)
        {
            if (InventoryData.IsBought(item.prefab.name, "John"))
                continue;

            if (PlayerData.Coins >= config.PriceOfTier(item.priceTier))
            {
                return true;
            }
        }

        // Also false when every list is empty.
        return false;
    }
}
