/*
 * Deals a fixed 8 points of damage to a Killable each time a configured Core GameKit custom event
 * arrives. The component registers as an event receiver while enabled. A "BossSpawned" event
 * switches the target to the player held by the PlayerSpawnerExtended on the same GameObject, so
 * later damage events hit that spawned character.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class AlternativeDamage : MonoBehaviour, ICgkEventReceiver {
    [SerializeField]
    private Killable killable;

    [SerializeField]
    private string variableModifier;
    [SerializeField]
    private string variableModifierEvent;

    private int previousValue;

	void Start () {
	
	}

    void Update () {

    }

    void OnEnable()
    {
        RegisterReceiver();
        InGameWorldVariable idleDrain = WorldVariableTracker.GetWorldVariable(variableModifier);
        // Snapshot of the named world variable's integer value, taken each time the component is
        // enabled.
        previousValue = idleDrain.CurrentIntValue;
    }

    void OnDisable()
    {
        UnregisterReceiver();
    }

    void OnDestroy()
    {
        UnregisterReceiver();
    }

    [EasyEditor.Inspector]
    public void TakeDamage()
    {
        killable.TakeDamage(8);
    }

    protected void UpdateValue()
    {

        // Events can arrive before BossSpawned has set a target, or after the target died; in both
        // cases nothing happens.
        if (killable == null || killable.IsDead) {
            return;
        }

        killable.TakeDamage(8);
    }

    public virtual void CheckForIllegalCustomEvents()
    {

    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {
        if(customEventName == "BossSpawned")
        {
            killable = GetComponent<PlayerSpawnerExtended>()._player.GetComponent<Killable>();
            return;
        }
        
        if (customEventName == variableModifierEvent)
        {
            UpdateValue();
            return;
        }
    }

    public virtual bool SubscribesToEvent(string customEventName)
    {
        if (customEventName == variableModifierEvent)
        {
            return true;
        }

        if (customEventName == "BossSpawned")
        {
            return true;
        }

        return false;
    }

    public virtual void RegisterReceiver()
    {
        LevelSettings.AddCustomEventReceiver(this, transform);
    }

    public virtual void UnregisterReceiver()
    {
        LevelSettings.RemoveCustomEventReceiver(this);
    }

}
