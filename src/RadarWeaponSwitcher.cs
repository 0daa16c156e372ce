/*
 * Keeps at most one radar active in each of two independent lists, radars and movementRadars,
 * tracking the active child by index, with -1 meaning none. Enabling an index first switches off
 * the one that was active, so calls can come in any order without leaving two radars on.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using Gamelogic;

public class RadarWeaponSwitcher : MonoBehaviour
{
	[SerializeField]
	private Transform globalRadar;
	[SerializeField]
	private List<Transform> radars;
	[SerializeField]
	private List<Transform> movementRadars;
	[SerializeField]
	private int defaultIndex;

	public int currentActive = -1; // currently active radar child; defaults to -1 for none
	public int currentActiveMovement = -1; // movement radars; defaults to -1


	// Use this for initialization
	void Start ()
	{
	}


	public void EnableMovementRadar (int index)
	{
		// Enabling the already active index turns it off and then on again. An index outside the
		// list throws after the previous radar has already been switched off.
		if (currentActiveMovement != -1) {
			movementRadars [currentActiveMovement].gameObject.SetActive (false);
		}
		movementRadars [index].gameObject.SetActive (true);
		currentActiveMovement = index;
	}

	public void DisableMovementRadar()
	{
		if (currentActiveMovement != -1) {
			movementRadars [currentActiveMovement].gameObject.SetActive (false);
		}

		currentActiveMovement = -1;
	}

	public void EnableRadar(int index)
	{
		if (currentActive != -1) {
			radars [currentActive].gameObject.SetActive (false);
		}

		radars [index].gameObject.SetActive (true);

		currentActive = index;
	}

	public void DisableRadar()
	{
		// Returns early when nothing is active, so the log line appears only for a real disable.
		if (currentActive == -1)
			return;

		radars [currentActive].gameObject.SetActive (false);

		currentActive = -1;
		Debug.Log ("Disable Radar");
	}
}
