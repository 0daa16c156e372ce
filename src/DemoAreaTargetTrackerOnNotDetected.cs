/*
 * Logs a message each time the TargetTracker on the same GameObject raises its not-detected event.
 */
using UnityEngine;
using PathologicalGames;

public class DemoAreaTargetTrackerOnNotDetected : MonoBehaviour {

    protected TargetTracker tracker;

    protected void Awake() {
        // The tracker is cached here so that OnEnable and OnDisable can attach and detach the
        // handler. The handler is then only registered while this component is enabled.
        this.tracker = this.GetComponent<TargetTracker>();
    }

    protected void OnEnable() {
        if (this.tracker != null)
            this.tracker.AddOnNotDetectedDelegate(this.OnNotDetected);
    }

    protected void OnDisable() {
        if (this.tracker != null)
            this.tracker.RemoveOnNotDetectedDelegate(this.OnNotDetected);
    }

    protected void OnNotDetected(TargetTracker source, Target target) {
        Debug.Log(string.Format("OnNotDetected triggered for tracker '{0}' by target '{1}'.", source, target));
    }

}
