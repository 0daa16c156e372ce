/*
 * Moves this fighter after a guide object found by tag, and tweens it back to its spawner when
 * told to stop following. Dock runs a coroutine that follows at dockingSpeed for dockingSpeed
 * seconds and then switches the shared currentSpeed to followSpeed. The follow loop runs only
 * while the blackboard flag isFighterAlive is true. ReceiveEvent sets that flag from the Health
 * world variable on each HealthChanged event, and the component is registered for these events
 * only while it is enabled.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using NodeCanvas.Framework;
using DarkTonic.CoreGameKit;

public class FlightFollow : MonoBehaviour, ICgkEventReceiver {
	public Blackboard blackboard;
	public string guideTag;
	public float dockingSpeed;
	public float followSpeed;
	
	private float currentSpeed;
	
	GameObject guide;
	public GameObject Guide {
		get {
			if (guide == null) {
				// Unity reports a destroyed object as null here, so a destroyed guide is looked up
				// again on the next access.
				guide = GameObject.FindGameObjectWithTag(guideTag);
			}
			return guide;
		}
	}
	
	void Start () {
	
	}
	
	void Dock() {
		StartCoroutine("Docking");
	}
	
	void StopFollowing() {
		StopCoroutine("FollowGuide");
		
		transform.DOKill();
		// The spawner is found by a name built from the tag, so the tag Left gives SFLeftSpawner.
		transform.DOMove(GameObject.Find("SF" + guideTag + "Spawner").transform.position, dockingSpeed);
	}
	
	IEnumerator Docking() {
		currentSpeed = dockingSpeed;
		StartCoroutine("FollowGuide");
		
		// dockingSpeed serves both as the tween duration and as how long the faster speed lasts.
		yield return new WaitForSeconds(dockingSpeed);
		
		currentSpeed = followSpeed;
		yield return null;
	}
	
	IEnumerator FollowGuide() {
		while (blackboard.GetValue<bool>("isFighterAlive")) {
			// The running tween is killed before a new one starts each frame, so moves toward the
			// guide's latest position never pile up.
			transform.DOKill();
			transform.DOMove(Guide.transform.position, currentSpeed);
			yield return null;
		}
		yield return null;
	}
	
	void OnEnable() {
		RegisterReceiver();
	}
	
	void OnDisable() {
		UnregisterReceiver();
	}
	
	void OnDestroy() {
		UnregisterReceiver();
	}
	
	public void CheckForIllegalCustomEvents() {
		
	}
	
	public void ReceiveEvent(string customEventName, Vector3 eventOrigin) {
		if (WorldVariableTracker.IsInitializing) {
			return;
		}
		
		int health = WorldVariableTracker.GetWorldVariable("Health").CurrentIntValue;
		
		if (health <= 0) {
			blackboard.SetValue("isFighterAlive", false);
		} else {
			blackboard.SetValue("isFighterAlive", true);
		}
	}
	
	public bool SubscribesToEvent(string customEventName) {
		if (customEventName == "HealthChanged") {
			return true; // ignore all other events
		}
		
		return false;
	}
	
	public void RegisterReceiver() {
		LevelSettings.AddCustomEventReceiver(this, transform);
	}
	
	public void UnregisterReceiver() {
		LevelSettings.RemoveCustomEventReceiver(this);
	}
}
