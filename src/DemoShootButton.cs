/*
 * Starts and stops weapon slot 0 of a WeaponController from UI calls, and can start firing on
 * Start; EndShootOne ends what ShootOne began.
 */
using UnityEngine;

public class DemoShootButton : MonoBehaviour {

    [SerializeField]
    WeaponController controller;
    public bool startOnAwake;

	// Use this for initialization
	void Start () {
		
        if(startOnAwake)
        {
            ShootOne();
        }
	}
	
    public void ShootOne()
    {
        controller.StartShootWeapon(0);
    }

    public void EndShootOne()
    {
        controller.EndShootWeaponAt(0);
    }

	void Update () {
	
	}

    public void ShootTwo()
    {

    }

    public void ShootThree()
    {

    }
}
