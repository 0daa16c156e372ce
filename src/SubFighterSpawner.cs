/*
 * Keeps spawned sub fighters in step with the Pilots world variable each time a PilotAcquired
 * event arrives. Zero pilots despawns the player of every child spawner. Any other count spawns
 * through the child at index pilots minus one. Events during world variable initialization are
 * ignored, and the component is registered for events only while enabled.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;

public class SubFighterSpawner : MonoBehaviour, ICgkEventReceiver {
	void Start () {
	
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
		
		int pilot = WorldVariableTracker.GetWorldVariable("Pilots").CurrentIntValue;
		
		if (pilot == 0) {
			PlayerSpawnerExtended[] spawners = transform.GetComponentsInChildren<PlayerSpawnerExtended>();
			foreach (PlayerSpawnerExtended spawner in spawners) {
				spawner.DespawnPlayer();
			}
		} else {
			// With 2 pilots, child index 1, the second child, spawns its player, and only that one
			// spawner is called for this event.
			transform.GetChild(pilot-1).GetComponent<PlayerSpawnerExtended>().SpawnPlayer();
			
			// The join sound fires only for the third pilot and only while Health is above 1.
			if (pilot == 3 && WorldVariableTracker.GetWorldVariable("Health").CurrentIntValue > 1) {
				MasterAudio.FireCustomEvent("LittleJohnJoins", transform.position);
			}
		}
	}
	
	public bool SubscribesToEvent(string customEventName) {
		if (customEventName == "PilotAcquired") {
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
