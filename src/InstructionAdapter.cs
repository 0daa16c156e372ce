/*
 * Shows tutorial instructions when Core GameKit custom events arrive. While enabled it registers
 * as a custom event receiver. A matching event picks the configured condition, and if that
 * condition reports success, a coroutine waits out its delay. It then shows the condition's text
 * as a notification and marks it triggered, so each instruction appears at most once. Instructions
 * can also be requested by id or shown directly.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using NodeCanvas.StateMachines;
using DarkTonic.CoreGameKit;

public class InstructionAdapter : MonoBehaviour, ICgkEventReceiver {
    [SerializeField]
    private List<InstructionActivateCondition> conditions;

    /// <summary>
    /// Set by Awake, so the last instance to wake is the one returned.
    /// </summary>
    public static InstructionAdapter _instance = null;
    public static InstructionAdapter Instance {
        get {
            return _instance;
        }
    }

    private void Awake() {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update ()
    {
	}

    private void OnEnable() {
        RegisterReceiver();
    }

    private void OnDisable() {
        UnregisterReceiver();
    }

    private void OnDestroy() {
        UnregisterReceiver();
    }

    protected void ShowInstructions( InstructionActivateCondition instruction )
    {
        if( instruction.IsTriggered )
            return;

        StartCoroutine( CoShowInstruction( instruction ) );
    }

    public void ShowInstruction( string instruction, float duration )
    {
        PopupCore.instance.ShowInstructionNotification( instruction, duration );
    }

    public void ShowInstructionWithId( string instructionId )
    {
        var instruction = conditions.Find( delegate(InstructionActivateCondition obj) {
            return obj.instructionId == instructionId;
        });
        ShowInstructions( instruction );
    }

    System.Collections.IEnumerator CoShowInstruction( InstructionActivateCondition instruction )
    {
        // A zero delay still waits one frame's deltaTime.
        yield return new WaitForSeconds( instruction.delay == 0 ? Time.deltaTime : instruction.delay );

        // IsTriggered is checked again because a second request may have started during the wait.
        // If a timed popup is showing, the instruction is neither shown nor marked, so a later
        // event can retry it.
        if (!instruction.IsTriggered && !ElnovexSingleton<Elnovex.GoodPopupManager>.instance.HasTimedPopup )
        {
            PopupCore.instance.ShowInstructionNotification( instruction.instruction, instruction.duration );
            instruction.IsTriggered = true;
        }
    }

    System.Collections.IEnumerator CoShowIntructionWithId( string instructionId, float delay )
    {
        yield return new WaitForSeconds( delay );
        ShowInstructionWithId( instructionId );
    }

    public virtual void CheckForIllegalCustomEvents()
    {
    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {
        // Only the first condition with this event name is considered; the loop stops there
        // whether or not it succeeded.
        foreach( var instruction in conditions )
        {
            if( instruction.eventName == customEventName )
            {
                if( instruction.IsSuccess )
                    ShowInstructions( instruction );
                break;
            }
        }
    }

    public virtual bool SubscribesToEvent(string customEventName)
    {
        // True when any configured condition listens for this event name.
        foreach( var instruction in conditions )
        {
            if( instruction.eventName == customEventName )
            {
                return true;
            }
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
