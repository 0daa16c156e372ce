/*
 * Builds and maintains one group of shop entries. Init spawns a pooled "ShopItem" under this
 * transform for each config in the group, styles it through Evaluate, and adds it to displays.
 * Refresh later restyles the displays, pairing displays[i] with ItemsConfig[i]. Evaluate sets each
 * button to equipped, equip, affordable buy or greyed buy, and wires the click to OnEquipCallback
 * or OnBuyCallback. A buy goes through a yes/no popup whose answer lands in OnBuyButtonCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using Elnovex;
using DarkTonic.MasterAudio;

public class ShopGroupDisplay : MonoBehaviour
{
    [SerializeField] private string groupId;
    [SerializeField] private List<ShopItemDisplay> displays;
    [SerializeField] private UIGrid grid;
    [SerializeField] private UICenterOnChild center;
    [SerializeField] private UIPanel panel;
    /// <summary>
    /// Item chosen by the last OnBuyCallback. OnBuyButtonCallback reads it when the popup answer
    /// comes back, so a second buy click before answering replaces it.
    /// </summary>
    private string currItemId;
    [SerializeField] private bool singleEquip = true;

    private List<ShopItemConfig> itemsConfig;
    public List<ShopItemConfig> ItemsConfig
    {
        get
        {
            // Fetched from Shop.Instance on first access and kept after that, so Shop must have
            // run Awake first, and later changes to the config are not seen.
            if (itemsConfig == null)
            {
                itemsConfig = Shop.Instance.config.GetItemConfigsOfGroup(groupId);
            }
            return itemsConfig;
        }
    }

    void Start()
    {
        Init();
    }

    void Update()
    {

    }

    public void Evaluate(ShopItemDisplay display, ShopItemConfig config)
    {
        display.bulletIcon.sprite2D = config.bulletIcon;
        display.bulletIcon.MakePixelPerfect();
        display.bulletIcon.depth = -2;

        // itemBulletRatings is used as a count of rating objects to show, so it must not exceed
        // itemRates.Count; for example, 3 lights itemRates[0] through itemRates[2].
        for (int i = 0; i < config.itemBulletRatings; i++)
        {
            display.itemRates[i].SetActive(true);
        }

        // Four states: bought and equipped, bought only, unbought and too expensive, unbought and
        // affordable. Each one sets the label, the button sprite, the container sprite and the
        // click handler together.
        if (InventoryData.IsBought(config.ItemId, groupId))
        {
            if (InventoryData.IsEquipped(config.ItemId, groupId))
            {
                Debug.Log("IsEquipped: " + config.ItemId + " groupId: " + groupId);

                display.button.GetComponentInChildren<UILabel>().text = "EQUIPPED";
                display.button.GetComponentInChildren<UILabel>().color = Color.green;
                display.button.isEnabled = false;
                display.button.GetComponent<UISprite>().spriteName = "btn_shpscrn_equipped";
                display.button.normalSprite = "btn_shpscrn_equipped";
                display.button.pixelSnap = true;

                display.container.GetComponent<UISprite>().spriteName = "container_shpscrn_blue";
                display.container.MakePixelPerfect();

                for (int i = 0; i < config.itemBulletRatings; i++)
                {
                    display.itemRates[i].SetActive(true);
                }

            }
            else
            {
                display.button.GetComponentInChildren<UILabel>().text = "EQUIP";
                display.button.GetComponentInChildren<UILabel>().color = Color.black;
                display.button.isEnabled = true;
                display.button.GetComponent<UISprite>().spriteName = "btn_shpScrn_blue";
                display.button.normalSprite = "btn_shpScrn_blue";
                
                display.container.GetComponent<UISprite>().spriteName = "container_shpscrn_green";
                display.container.MakePixelPerfect();
                
                display.button.onClick.Clear();
                
                // EventDelegate finds OnEquipCallback by name on this component, and its first
                // parameter receives the item id, so renaming the method or changing its signature
                // breaks the button.
                EventDelegate cb = new EventDelegate(this, "OnEquipCallback");
                cb.parameters[0].value = config.ItemId;
                EventDelegate.Set(display.button.onClick, cb);

                for (int i = 0; i < config.itemBulletRatings; i++)
                {
                    display.itemRates[i].SetActive(true);
                }
            }
        }
        else
        {
            display.button.GetComponentInChildren<UILabel>().text = Shop.Instance.config.PriceOfTier(config.priceTier).ToString();
            Debug.Log("Coins: " + PlayerData.Coins + " : " + Shop.Instance.config.PriceOfTier(config.priceTier));
            // Coins equal to the price count as affordable: with 100 coins, a 100-coin tier can be
            // bought, while 99 coins greys it out.
            if (PlayerData.Coins < Shop.Instance.config.PriceOfTier(config.priceTier))
            {
                display.button.GetComponentInChildren<UILabel>().color = new Color(214f / 255.0f,  214f / 255.0f,  214f / 255.0f, 255f / 255.0f);
                display.button.isEnabled = false;
                display.button.GetComponent<UISprite>().spriteName = "btn_shpScrn_grey";
                display.button.normalSprite = "btn_shpScrn_grey";
                display.button.pixelSnap = true;

                display.container.GetComponent<UISprite>().spriteName = "container_shpscrn_grey";
                display.container.MakePixelPerfect();

                display.bulletIcon.color = Color.grey;
                
                // An unaffordable button keeps no click handler, so it only becomes clickable
                // after a later Refresh sees enough coins.
                display.button.onClick.Clear();

                for (int i = 0; i < config.itemBulletRatings; i++)
                {
                    display.itemRates[i].SetActive(false);
                }
            }
            else
            {
                display.button.GetComponentInChildren<UILabel>().color = new Color(0,0.21960784313725490196078431372549f,0.0f,1.0f);
                display.button.isEnabled = true;
                display.button.GetComponent<UISprite>().spriteName = "btn_shpScrn_green";
                display.button.normalSprite = "btn_shpScrn_green";
                display.button.pixelSnap = true;

                display.container.GetComponent<UISprite>().spriteName = "container_shpscrn_green";
                display.container.MakePixelPerfect();
                
                display.button.onClick.Clear();

                for (int i = 0; i < config.itemBulletRatings; i++)
                {
                    display.itemRates[i].SetActive(true);
                }

                EventDelegate cb = new EventDelegate(this, "OnBuyCallback");
                cb.parameters[0].value = config.ItemId;
                EventDelegate.Set(display.button.onClick, cb);
            }
        }
    }

    public void OnBuyButtonCallback(int button)
    {
        if(button == 0)
        {
            // Coins are deducted only when Bought accepts the item; Find returns null for an
            // unknown currItemId and throws.
            if(InventoryData.Bought(currItemId, groupId))
            {
                // An item in tier t costs PriceOfTier(t), and Coins drops by exactly that amount;
                // for example, 500 coins minus a 200 price leaves 300.
                PlayerData.Coins -= Shop.Instance.config.PriceOfTier(ItemsConfig.Find(x => x.ItemId == currItemId).priceTier);
                InventoryData.Equip(currItemId, singleEquip, groupId);
                // Refreshing before saving restyles every display, so the bought item shows its
                // new state and the other entries reflect the lower balance.
                Refresh();

                PlayerData.Save();
                InventoryData.Save();

                MasterAudio.PlaySoundAndForget("Equip");
            }
            else
            {
                Debug.Log("Buy-Failed");
            }
            
            Debug.Log("OnBuyCallback" + currItemId);
        }
        else if (button == 1)
        {
            Debug.Log("No?");
        }
    }
    
    public void OnEquipCallback(string itemId)
    {
        Debug.Log("OnEquipCallback: " + itemId);
        // Refresh after Equip restyles the whole group to match the new equip state. Only
        // InventoryData is saved here, because coins do not change.
        InventoryData.Equip(itemId, singleEquip, groupId);
        MasterAudio.PlaySoundAndForget("Equip");

        Refresh();
        InventoryData.Save();
    }

    public void OnBuyCallback(string itemId)
    {
        GoodPopupManager.instance.ShowGenericPopup("Generic-2Button_NoPause",
                                                      string.Empty,
                                                      "Do you wish to buy this item?",
                                                      "Yes",
                                                      "No",
                                                      OnBuyButtonCallback, new List<PopupDecors>() { PopupDecors.Overlay });

        // currItemId is set after the popup call, which works as long as the answer arrives later
        // rather than during ShowGenericPopup itself.
        currItemId = itemId;
        
    }

    public void Refresh()
    {
        // Indexes ItemsConfig by display position, so displays must have been filled by Init in
        // config order. Any entries already in the serialized list before Init would shift the
        // pairing.
        for (int i = 0; i < displays.Count; i++)
        {
            Evaluate(displays[i], ItemsConfig[i]);
        }
    }

    public void Init()
    {
        foreach (ShopItemConfig item in ItemsConfig)
        {
            Debug.Log(ItemsConfig.Count);
            // Takes a "ShopItem" instance from the "Items" pool, parented to this group, so that
            // pool must exist before Start runs.
            Transform itemTransform = PoolManager.Pools["Items"].Spawn("ShopItem", this.transform);
            itemTransform.localScale = Vector3.one;
            ShopItemDisplay itemDisplay = itemTransform.GetComponent<ShopItemDisplay>();
            Evaluate(itemDisplay, item);
            displays.Add(itemDisplay);
        }
        grid.Reposition();
    }

}
