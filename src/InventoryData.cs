using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

/// <summary>
/// Inventory group holder.
/// </summary>
[System.Serializable]
public class InventoryGroupHolder
{
    /// <summary>
    /// The short keys are the format stored under inventory_groups. Renaming one stops existing
    /// saves from loading.
    /// </summary>
    [JsonName("g")]
    /// <summary>
    /// The groups.
    /// </summary>
    public List<InventoryGroupData> groups;
}

/// <summary>
/// Inventory group data.
/// </summary>
[System.Serializable]
public class InventoryGroupData
{
    /// <summary>
    /// g, b and e are the stored keys. The matching properties below are JsonIgnore so each value
    /// is written once.
    /// </summary>
    [JsonName("g")]
    /// <summary>
    /// The group identifier.
    /// </summary>
    public string groupId;

    [JsonName("b")]
    /// <summary>
    /// The bought.
    /// </summary>
    public List<string> bought;

    /// <summary>
    /// Holds indexes into bought, not item ids, so entries in bought must never be removed or
    /// reordered.
    /// </summary>
    [JsonName("e")]
    /// <summary>
    /// The equipped.
    /// </summary>
    public List<int> equipped;

    [JsonIgnore]
    /// <summary>
    /// Gets or sets the group identifier.
    /// </summary>
    /// <value>The group identifier.</value>
    public string GroupId
    {
        get
        {
            return groupId;
        }
        set
        {
            groupId = value;
        }
    }

    [JsonIgnore]
    /// <summary>
    /// Gets or sets the bought.
    /// </summary>
    /// <value>The bought.</value>
    public List<string> Bought
    {
        get
        {
            return bought;
        }
        set
        {
            bought = value;
        }
    }

    [JsonIgnore]
    public List<int> Equipped
    {
        get
        {
            return equipped;
        }
        set
        {
            equipped = value;
        }
    }

    [JsonIgnore]
    /// <summary>
    /// Contains the specified itemId.
    /// </summary>
    /// <returns><c>true</c>, if contains was ised, <c>false</c> otherwise.</returns>
    /// <param name="itemId">Item identifier.</param>
    public bool Contains(string itemId)
    {
        // Exact, case-sensitive match on the item id.
        foreach (string item in bought)
        {
            if (item == itemId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the equipped at.
    /// </summary>
    /// <returns>The equipped at.</returns>
    /// <param name="index">Index.</param>
    public string GetEquippedAt(int index)
    {
        // index picks a slot in equipped, and that slot's value picks the item. With bought
        // [Default, magnum1] and equipped [1], index 0 gives magnum1. Throws if the slot does not
        // exist, for example right after UnEquipWithGroup.
        return bought[equipped[index]];
    }

    public bool IsEquipped(string itemId)
    {
        // Finds the item's position in bought, then checks whether any slot holds that position.
        return equipped.Contains(bought.IndexOf(itemId));
    }

    public List<string> AllEquipped
    {
        get
        {
            // A new list is built on every read, in slot order.
            List<string> moddedEquipped = new List<string>();
            foreach (int val in equipped)
            {
                moddedEquipped.Add(bought[val]);
            }
            return moddedEquipped;
        }
    }
}

/// <summary>
/// Inventory data.
/// </summary>
[System.Serializable]
public class InventoryData
{
    [JsonIgnore]
    /// <summary>
    /// The equipped list.
    /// </summary>
    public static List<string> equippedList;

    [JsonIgnore]
    /// <summary>
    /// The inventory.
    /// </summary>
    public static List<InventoryGroupData> inventoryGroups = null;

    [JsonName("i")]
    /// <summary>
    /// Gets or sets the inventory groups.
    /// </summary>
    /// <value>The inventory groups.</value>
    public static List<InventoryGroupData> InventoryGroups
    {
        get
        {
            // Loaded from PlayerPrefs once and then cached. "[]" is the default when nothing is
            // stored, and in that case the starting groups are built and saved.
            if (inventoryGroups == null)
            {
                string rawData = PlayerPrefs.GetString("inventory_groups", "[]");
                if (rawData == "[]")
                {
                    InitDefault();
                }
                else
                {
                    inventoryGroups = new List<InventoryGroupData>();
                    InventoryGroupHolder holder = (InventoryGroupHolder)JsonReader.Deserialize(rawData, typeof(InventoryGroupHolder));
                    inventoryGroups.AddRange(holder.groups);
                }  
            }
            return inventoryGroups;
        }
        set
        {
            inventoryGroups = value;
        }
    }

    /// <summary>
    /// Export this instance.
    /// </summary>
    public static string Export()
    {
        // Reading InventoryGroups first makes sure the defaults are written before the raw string
        // is read.
        List<InventoryGroupData> force = InventoryGroups;

        return PlayerPrefs.GetString("inventory_groups", string.Empty);
    }

    /// <summary>
    /// Import the specified json.
    /// </summary>
    /// <param name="json">Json.</param>
    public static void Import(string json)
    {
        PlayerPrefs.SetString("inventory_groups", json);
        // Clearing the cache makes the next read parse the imported json.
        InventoryGroups = null;
    }

    /// <summary>
    /// Inits the groupts.
    /// </summary>
    public static void InitDefault()
    {
        // The list is assigned before Save runs, so Save's read of InventoryGroups returns this
        // list instead of loading again.
        inventoryGroups = new List<InventoryGroupData>();

        InventoryGroupData steve = new InventoryGroupData(){
            groupId = "Steve",
            bought = new List<string>(){"Default"},
            equipped = new List<int>(){0}
        };

        InventoryGroupData mark = new InventoryGroupData(){
            groupId = "Mark",
            bought = new List<string>(){"Default"},
            equipped = new List<int>(){0}
        };

        InventoryGroupData jamie = new InventoryGroupData(){
            groupId = "Jamie",
            bought = new List<string>(){"Default"},
            equipped = new List<int>(){0}
        };

        InventoryGroupData john = new InventoryGroupData(){
            groupId = "John",
            bought = new List<string>(){"Default"},
            equipped = new List<int>(){0}
        };

        InventoryGroupData bert = new InventoryGroupData(){
            groupId = "Bert",
            bought = new List<string>(){"Default"},
            equipped = new List<int>(){0}
        };

        // Mech starts with one equipped weapon, so HasSpecialEquipped stays false until a second
        // one is equipped.
        InventoryGroupData mech = new InventoryGroupData(){
            groupId = "Mech",
            bought = new List<string>(){"Mech_VoltesBazooka"},
            equipped = new List<int>(){0}
        };

        inventoryGroups.AddRange(new InventoryGroupData[]{steve, mark, jamie, john, bert, mech});

        Save();
    }

    /// <summary>
    /// Gets the equipped.
    /// </summary>
    /// <returns>The equipped.</returns>
    public static string GetEquipped(string groupId)
    {
        // Slot 0 is the primary equipped item. groupId must match a stored id exactly, case
        // included, such as Steve.
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; }).GetEquippedAt(0);
    }

    /// <summary>
    /// Ises the bought.
    /// </summary>
    /// <returns><c>true</c>, if bought was ised, <c>false</c> otherwise.</returns>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="groupId">Group identifier.</param>
    public static bool IsBought(string itemId, string groupId = "Steve")
    {
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; }).Contains(itemId);
    }

    /// <summary>
    /// Ises the equipped.
    /// </summary>
    /// <returns><c>true</c>, if equipped was ised, <c>false</c> otherwise.</returns>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="groupId">Group identifier.</param>
    public static bool IsEquipped(string itemId, string groupId = "Steve")
    {
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; }).IsEquipped(itemId);
    }

    /// <summary>
    /// Determines whether this instance has special equipped.
    /// </summary>
    /// <returns><c>true</c> if this instance has special equipped; otherwise, <c>false</c>.</returns>
    public static bool HasSpecialEquipped()
    {
        // More than one equipped Mech item means a weapon beyond the starting one is equipped.
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == "Mech"; }).AllEquipped.Count > 1;
    }

    /// <summary>
    /// Ises the special equipped.
    /// </summary>
    /// <returns><c>true</c>, if special equipped was ised, <c>false</c> otherwise.</returns>
    /// <param name="weaponId">Weapon identifier.</param>
    public static bool IsSpecialEquipped(string weaponId)
    {
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == "Mech"; }).IsEquipped(weaponId);
    }

    /// <summary>
    /// Gets all equipped.
    /// </summary>
    /// <returns>The all equipped.</returns>
    /// <param name="groupId">Group identifier.</param>
    public List<string> GetAllEquipped(string groupId)
    {
        return InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; }).AllEquipped;
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public static bool Save()
    {
        InventoryGroupHolder holder = new InventoryGroupHolder(){
            groups = InventoryGroups
        };

        string json = JsonWriter.Serialize(holder);
        PlayerPrefs.SetString("inventory_groups", json);

        return true;
    }

    /// <summary>
    /// Boughts the specified itemId.
    /// </summary>
    /// <param name="itemId">Item identifier.</param>
    public static bool Bought(string itemId, string groupId = "Steve")
    {
        // The change is in memory only; Save must run to keep it. Returns false and changes
        // nothing if the group already owns the item.
        InventoryGroupData groupData = InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; });

        if (groupData.Contains(itemId))
        {
            return false; 
        }
        groupData.Bought.Add(itemId);

        AnalyticsData.PurchasedWeapon(itemId);

        return true;
    }

    /// <summary>
    /// Gets the group.
    /// </summary>
    /// <returns>The group.</returns>
    /// <param name="itemId">Item identifier.</param>
    public static InventoryGroupData GetGroup(string itemId)
    {
        // Returns the first group that owns the item, so Default resolves to Steve. Returns null
        // when no group owns it.
        foreach (InventoryGroupData data in InventoryGroups)
        {
            Debug.Log(data.GroupId);
            if (data.Contains(itemId))
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Uns the equip with group.
    /// </summary>
    /// <param name="groupId">Group identifier.</param>
    public static void UnEquipWithGroup(string groupId = "Steve")
    {
        Debug.Log("UnEquipWithGroup: " + groupId);
        // Uneqouip all with specific group
        InventoryGroupData groupData = InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; });
        // Clears every slot in memory only; nothing is saved here.
        groupData.Equipped.Clear();
    }

    /// <summary>
    /// Equip the specified itemId and unequipPrevious.
    /// </summary>
    /// <param name="itemId">Item identifier.</param>
    /// <param name="unequipPrevious">If set to <c>true</c> unequip previous.</param>
    public static void Equip(string itemId, bool unequipPrevious, string groupId = "Steve")
    {
        // With unequipPrevious the item becomes the only equipped one; otherwise it is added as
        // another slot.
        if (unequipPrevious)
        {
            UnEquipWithGroup(groupId);
        }

        // Add to appropriate group
        InventoryGroupData groupData = InventoryGroups.Find((InventoryGroupData x) => { return x.GroupId == groupId; });
        // The item should already be in Bought, since its position there is what gets stored.
        groupData.Equipped.Add(groupData.Bought.IndexOf(itemId));
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public static void Reset()
    {
        InitDefault();
        Save();
    }
}
