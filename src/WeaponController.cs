/*
 * Holds the equipped WeaponShooter components in one flat list, read as consecutive sets of
 * weaponsPerSet, so a slot maps to index currentSet * weaponsPerSet + slot. Other components fill
 * and clear the list through the equip and destroy calls. Start and end calls fire or stop the
 * weapon at a slot, optionally as a timed burst run by a coroutine, and can first aim its shots.
 * Disabling the object ends all weapons and stops pending bursts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gamelogic;
using EasyEditor;

public class WeaponController : MonoBehaviour {

	public int currWeapon;

	public int currentSet;

	[SerializeField]
	public List<WeaponShooter> weaponList = new List<WeaponShooter>();

	public bool isShooting = false;

	public int weaponsPerSet = 3;

	/// <summary>
	/// True when any listed weapon reports isShooting; the public isShooting field above is not
	/// read here.
	/// </summary>
	public bool IsShooting {
		get{ 
			foreach (var weap in weaponList) {
				if (weap.isShooting) {
					return true;
				}
			}
			return false;
		}
	}

	void OnDisable(){
		EndShootWeapon ();
		StopAllCoroutines ();
	}

	/// <summary>
	/// Starts shooting by slot
	/// </summary>
	/// <param name="slot">Slot.</param>
	public void StartShootWeapon(int slot){
		// Example: with weaponsPerSet 3, set 1 and slot 2, index 5 fires. There is no range check,
		// unlike EndShootWeaponAt, so an index past the list throws.
		weaponList [(currentSet * weaponsPerSet) + slot].StartShooting ();
	}

	public void StartShootWeapon(int slot, float duration){
		// The burst end computes its index again after the wait, so a SwitchSet during the wait
		// ends the slot in the new set.
		StartCoroutine (CoShoot (slot, duration));
	}

	/// <summary>
	/// angle, when given (not the default 999), is written into linear, random and sine-wave shots
	/// before firing. Other shot types keep their own angle.
	/// </summary>
	public void StartShootWeapon(int slot, List<Transform> weaponNodes, float angle = 999f){
		Debug.Log ("StartShootWeapon");
		var shotList = weaponList [(currentSet * weaponsPerSet) + slot].ubhCtrl._ShotList;
		foreach (var shotInfo in shotList) {
			if (angle != 999f && shotInfo._ShotObj is UbhLinearShot) {
				(shotInfo._ShotObj as UbhLinearShot)._Angle = angle;
			}
			if (angle != 999f && shotInfo._ShotObj is UbhRandomShot) {
				(shotInfo._ShotObj as UbhRandomShot)._RandomCenterAngle = angle;
			}
			if (angle != 999f && shotInfo._ShotObj is UbhSinWaveBulletNwayShot) {
				(shotInfo._ShotObj as UbhSinWaveBulletNwayShot)._CenterAngle = angle;
			}
		}

		// Shots are moved to nodes pairwise, stopping at the shorter list: with three nodes and
		// two shots, only two shots move. The Vector2 conversion sets z to 0.
		for (int i = 0; i < weaponNodes.Count; i++) {
			if (shotList.Count == i) {
				break;
			}
			shotList [i]._ShotObj.transform.position = new Vector2 (weaponNodes [i].transform.position.x, weaponNodes [i].transform.position.y);
		}

		StartShootWeapon (slot);
	}

	public void ChangeTarget(Transform target, int slot){
		var shotList = weaponList [(currentSet * weaponsPerSet) + slot].ubhCtrl._ShotList;
		foreach (var shotInfo in shotList) {
			// Only homing and linear lock-on shots take the target; other shot types keep their
			// aim.
			if (shotInfo._ShotObj is UbhHomingShot) {
				(shotInfo._ShotObj as UbhHomingShot)._TargetTransform = target;
			}
			if (shotInfo._ShotObj is UbhLinearLockOnShot) {
				(shotInfo._ShotObj as UbhLinearLockOnShot)._TargetTransform = target;
			}
		}
	}

	IEnumerator CoShoot(int slot, float duration){
		StartShootWeapon (slot);
		yield return new WaitForSeconds (duration);
		EndShootWeaponAt (slot);
	}


	public void EndShootWeaponAt(int slot){
		// An index at or past the end of the list returns silently; a negative index is not
		// checked.
		if (weaponList.Count <= (currentSet * weaponsPerSet) + slot) {
			return;
		}

		weaponList [(currentSet * weaponsPerSet) + slot].EndShooting ();
	}

	/// <summary>
	/// End shooting this instance doesn't take into account of the index.
	/// </summary>
	public void EndShootWeapon(){
		// Ends every weapon in every set, regardless of currentSet.
		foreach (var weapon in weaponList) {
			weapon.EndShooting ();
		}
	}

	/// <summary>
	/// Ends the shoot all weapons.
	/// </summary>
	public void EndShootAllWeapons(){
		foreach (var weapon in weaponList) {
			weapon.EndShooting ();
		}
	}

	/// <summary>
	/// Equips the weapon.
	/// </summary>
	/// <param name="weapon">Weapon.</param>
	public void EquipWeapon (WeaponShooter weapon)
	{
		weapon.transform.parent = transform;
		weapon.transform.localPosition = Vector3.zero;
		weaponList.Add (weapon);

		// At this point the list holds only the new weapon, so this starts it only when that
		// weapon already reports isShooting.
		if (IsShooting && weaponList.Count == 1) {
			weaponList [0].StartShooting ();
		}
	}

	public void SwitchSet(int setnumber){
		// Not range-checked; a bad set shows up only when a slot is next used.
		currentSet = setnumber;
	}

	/// <summary>
	/// Destroys the weapon.
	/// </summary>
	[Inspector]
	public void DestroyWeapon ()
	{
		foreach (var weap in weaponList) {
			// DestroyImmediate also works from the inspector outside play mode; clearing the list
			// afterwards leaves no destroyed entries.
			DestroyImmediate (weap.gameObject);
		}
		weaponList.Clear ();
	}

	[Inspector]
	public void StartShootSample(){
		// currWeapon serves as a slot within the current set.
		StartShootWeapon (currWeapon);
	}

	[Inspector]
	public void EndShootSample(){
		EndShootWeapon ();
	}
}
