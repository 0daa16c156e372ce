/*
 * Connects a radar lock-on to a weapon. EventFireController callbacks store the locked targets and
 * stop shooting while idle. OnReleased aims slot 1 of the WeaponController at the first locked
 * target and fires it for one second. Handlers are added on enable and removed on both disable and
 * destroy.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
using NodeCanvas.StateMachines;
using Gamelogic;

public class RadarWeaponTrigger : MonoBehaviour
{
	#region Properties
	[SerializeField]
	private WeaponController weapon;
	[SerializeField]
	private EventFireController fire;
	[SerializeField]
	private FSMOwner owner;
	public List<Target> lockedOnTargets;

	#endregion
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	#region Map


	void OnEnable()
	{
		fire.AddOnStartDelegate (OnStart);
		fire.AddOnFireDelegate (OnFire);
		fire.AddOnIdleUpdateDelegate (OnIdleUpdate);

	}

	void OnDisable ()
	{
		fire.RemoveOnStartDelegate (OnStart);
		fire.RemoveOnFireDelegate (OnFire);
		fire.RemoveOnIdleUpdateDelegate (OnIdleUpdate);
	}

	void OnDestroy(){
		fire.RemoveOnStartDelegate (OnStart);
		fire.RemoveOnFireDelegate (OnFire);
		fire.RemoveOnIdleUpdateDelegate (OnIdleUpdate);

	}

	#endregion

	void OnStart ()
	{
	}

	void OnUpdate ()
	{
			
	}

	/// <summary>
	/// Each idle update ends every weapon in the controller, not only slot 1.
	/// </summary>
	void OnIdleUpdate ()
	{
		if (weapon.IsShooting) {
			weapon.EndShootWeapon ();
		}
	}

	void OnTargetUpdate (List<Target> targets)
	{
		
	}

	void OnFire (List<Target> targets)
	{
		// Keeps a reference to the caller's list; OnReleased later clears this field, not the list
		// itself.
		lockedOnTargets = targets;
	}

	public void OnReleased (){
		
		// A release with no locked targets only clears the field. The one-second burst starts only
		// if no weapon is shooting, so a release during a burst just retargets.
		if(lockedOnTargets != null && lockedOnTargets.Count > 0){
			weapon.ChangeTarget (lockedOnTargets[0].transform, 1);
			Debug.Log("OnReleased");

			if(!weapon.IsShooting)
			weapon.StartShootWeapon (1,1f);
		}
			
		lockedOnTargets = null;
	}



	void OnStop ()
	{
	}	
}
