/*
 * Bridges stored player data and Core GameKit world variables. On Start it copies PlayerData coins
 * and gems into the Coins and Gems variables, and it can also record the starting coin count.
 * While enabled it listens for the CoinsChanged custom event and pushes the coin variable back
 * into PlayerData. SavePlayerData writes both values back.
 */
using UnityEngine;
using DG.Tweening;
using NodeCanvas.StateMachines;
using DarkTonic.CoreGameKit;

public class PlayerDataWorldAdapter : MonoBehaviour, ICgkEventReceiver
{
    [SerializeField]
    private int startingCoins;
    [SerializeField]
    private int StartingGems;
    [SerializeField]
    private bool saveStartingCoins;

    public PlayerDataWorldAdapter()
    {
    }

    private void Start()
    {
        Init();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        RegisterReceiver();
    }

    private void OnDisable()
    {
        UnregisterReceiver();
    }

    private void OnDestroy()
    {
        UnregisterReceiver();
    }

    protected void Init()
    {
        var coins = WorldVariableTracker.GetWorldVariable("Coins");
        coins.CurrentIntValue = PlayerData.Coins;
        var gems = WorldVariableTracker.GetWorldVariable("Gems");
        gems.CurrentIntValue = PlayerData.Gems;

        // StartingCoins gets the coin total read at start only when this is enabled in the
        // Inspector.
        if( saveStartingCoins )
        {
            var startingCoinsWV = WorldVariableTracker.GetWorldVariable("StartingCoins");
            startingCoinsWV.CurrentIntValue = PlayerData.Coins;
        }
    }

    public void SavePlayerData()
    {
        var coins = WorldVariableTracker.GetWorldVariable("Coins");
        PlayerData.Coins = coins.CurrentIntValue;
        var gems = WorldVariableTracker.GetWorldVariable("Gems");
        PlayerData.Gems = gems.CurrentIntValue;
    }

    protected void UpdateCoins()
    {
        var coins = WorldVariableTracker.GetWorldVariable("Coins");

        // Adds the gap between the world variable and the stored total; for example, stored 40 and
        // world 55 adds 15, so the stored total reaches 55.
        PlayerData.Coins += coins.CurrentIntValue - PlayerData.Coins;
    }

    public virtual void CheckForIllegalCustomEvents()
    {
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {
        // Gems are not synced here; only SavePlayerData copies them back.
        if( customEventName == "CoinsChanged" )
        {
            UpdateCoins();

            return;
        }
    }

    public virtual bool SubscribesToEvent(string customEventName)
    {
        if( customEventName == "CoinsChanged"  )
        {
            return true;
        }

        return false;
    }

    public virtual void RegisterReceiver()
    {
        LevelSettings.AddCustomEventReceiver( this, transform );
    }

    public virtual void UnregisterReceiver()
    {
        LevelSettings.RemoveCustomEventReceiver( this );
    }
}
