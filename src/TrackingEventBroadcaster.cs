/*
 * Turns a fire controller's callbacks into NodeCanvas graph events on the owner. Target and idle
 * updates set HasTargets, whose setter sends eventOnTarget or eventOnIdle only when the value
 * changes, so a stream of updates sends one event per transition. Each fire callback can send
 * eventOnFire and eventOnFireWithTarget, and the second one carries the first target's transform.
 * The callbacks are attached on enable and detached on disable and on destroy.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using NodeCanvas.Framework;

public class TrackingEventBroadcaster : MonoBehaviour {
	[SerializeField] private EventFireController fire;
	[SerializeField] GraphOwner	owner;
	[SerializeField] string eventOnFire;
	[SerializeField] string eventOnIdle;
	[SerializeField] string eventOnTarget;
	[SerializeField] string eventOnFireWithTarget;
	
	private bool hasTargets;
	public bool HasTargets {
		get { return hasTargets; }
		set {
			// Setting true twice sends eventOnTarget once. The field is assigned either way, even
			// when owner is null.
			if (value != hasTargets) {
				if (value == true) {
					if (owner != null) {
						owner.SendEvent(eventOnTarget);
					}
				} else {
					if (owner != null) {
						owner.SendEvent(eventOnIdle);
					}
				}
			}
			hasTargets = value;
		}
	}
	
	void Start () {
	
	}
	
	void OnEnable() {
		fire.AddOnFireDelegate(OnFire);
		fire.AddOnIdleUpdateDelegate(OnIdleUpdate);
		fire.AddOnTargetUpdateDelegate(OnTargetUpdate);
	}
	
	void OnDisable() {
		fire.RemoveOnFireDelegate(OnFire);
		fire.RemoveOnIdleUpdateDelegate(OnIdleUpdate);
		fire.RemoveOnTargetUpdateDelegate(OnTargetUpdate);
	}
	
	void OnDestroy() {
		fire.RemoveOnFireDelegate(OnFire);
		fire.RemoveOnIdleUpdateDelegate(OnIdleUpdate);
		fire.RemoveOnTargetUpdateDelegate(OnTargetUpdate);
	}
	
	void Update () {
	
	}
	
	private void OnStart() {}

    private void OnUpdate() {}
	
    private void OnTargetUpdate(List<Target> targets) {
        HasTargets = true;
    }
    
    private void OnIdleUpdate() {
        HasTargets = false;
    }
    
    private void OnFire(List<Target> targets) {		
		if (owner == null) {
			return;
		}
		
		// An empty event name turns off that event, so each fire can send none, one or both
		// events.
		if (eventOnFire != string.Empty) {
			owner.SendEvent(eventOnFire);
		}
		
		if (eventOnFireWithTarget != string.Empty) {
			owner.SendEvent(eventOnFireWithTarget, targets[0].transform);
		}
    }

	private void OnStop () {}
}
