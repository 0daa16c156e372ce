/*
 * Turns radar objects from a serialized list on or off by index, or all of them at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarManager : MonoBehaviour {
	[SerializeField] List<Transform> radars;
	
	void Start () {
		
	}
	
	public void TurnOnRadar(int index, bool isExclusive = false) {
		// Exclusive mode turns every radar off first, so only the indexed one is left active.
		if (isExclusive) {
			foreach (var radar in radars) {
				radar.gameObject.SetActive(false);
			}
		}
		
		radars[index].gameObject.SetActive(true);
	}
	
	public void TurnOffRadar(int index) {
		radars[index].gameObject.SetActive(false);
	}
	
	public void TurnAll(bool isOn) {
		foreach (var radar in radars) {
			radar.gameObject.SetActive(isOn);
		}
	}
}
