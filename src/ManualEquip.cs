/*
 * Replaces a WeaponController's weapons with copies of the prefabs in enemyWeaponList, triggered
 * from the inspector. Existing weapons are destroyed first, then each copy is equipped in list
 * order, so each list position becomes a slot index.
 */
using UnityEngine;
using Gamelogic;
using EasyEditor;
using System.Collections.Generic;

public class ManualEquip : MonoBehaviour {

	public WeaponController weaponControl;

	public List<WeaponShooter> enemyWeaponList = new List<WeaponShooter>();

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[Inspector]
	public void EquipWeapon(){
		weaponControl.DestroyWeapon ();
		foreach(var weapon in enemyWeaponList){
			var weaponObj = Instantiate(weapon.gameObject);
			weaponControl.EquipWeapon(weaponObj.GetComponent<WeaponShooter>());
		}


	}
}
