/*
 * Holds a serialized weapon index and weapon list; its equip action and OnDisable have empty
 * bodies.
 */
using UnityEngine;
using Gamelogic;
using EasyEditor;
using System.Collections.Generic;

public class WeaponEquip : MonoBehaviour {

	public int currWeapon;

	[SerializeField]
	public List<WeaponShooter> enemyWeaponList = new List<WeaponShooter>();

	void OnDisable(){
	}

	[Inspector]
	public void EquipNewWeapon(){
        
	}
}
