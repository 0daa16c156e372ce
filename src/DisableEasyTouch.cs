/*
 * Forces EasyTouch input off every frame while active, and turns it back on when disabled.
 */
using UnityEngine;

public class DisableEasyTouch : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
        
        EasyTouch.SetEnabled(false);
        
	}

    void OnDisable()
    {
        EasyTouch.SetEnabled(true);
    }
}
