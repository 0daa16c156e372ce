/*
 * Replaces a WeaponController's weapons with prefabs loaded from Resources, one per weapon group,
 * either at Start or from an inspector button. Each load path is the group name, a slash, and the
 * name InventoryData reports as equipped in that group, so the order of weaponGroups becomes the
 * slot order in the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Gamelogic;
using EasyEditor;

public class AutoEquip : MonoBehaviour
{
    #region INTERNAL

    public List<string>  weaponGroups;
    public List<string> weaponNames = new List<string>();
    public List<string> weaponSample = new List<string>();
    public int currentToggle;

    #endregion

    #region INITIALIZATION/SETUP PROPERTIES

    [SerializeField]
    private WeaponController weaponController;

    private bool isInitialized = false;

    /**
     * Use for initialization
     */

    void Start() {
				// An Equip run before Start, for example from the inspector, sets isInitialized,
				// and then this automatic equip is skipped.
				if (!isInitialized)
						Equip ();
        

    }

    #endregion

    #region UPDATES
    void Update()
    {

    }

    #endregion

    #region FUNCTIONS

    [Inspector]
    public void ReEquip()
    {
    }

    

    #region EQUIPMENT

    [Inspector]
    public void Equip()
    {
        weaponController.DestroyWeapon();

        foreach (string weaponGroup in weaponGroups)
        {
            // Example: group "Guns" with equipped item "Laser" loads "Guns/Laser" from a Resources
            // folder and instantiates it.
            var weapon = Instantiate(Resources.Load(weaponGroup + "/" + InventoryData.GetEquipped(weaponGroup) , typeof(GameObject))) as GameObject;
            weaponController.EquipWeapon(weapon.GetComponent<WeaponShooter>());
        }
				isInitialized = true;
    }

    #endregion

    #endregion
}
