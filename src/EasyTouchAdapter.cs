/*
 * Forwards a touch-start call to a NodeCanvas state machine as the "TouchStart" event, logging
 * each call.
 */
using UnityEngine;
using NodeCanvas.StateMachines;

public class EasyTouchAdapter : MonoBehaviour {
    public FSMOwner owner;

    [SerializeField]
    private string eventToBroadcast;

	void Start () {
	
	}
	
	void Update () {
	    
	}

    public void OnTouchStart()
    {
        Debug.Log("ontouchstart");
        owner.SendEvent("TouchStart");
        if(eventToBroadcast != string.Empty)
        {

        }
    }
}
