using UnityEngine;

/// <summary>
/// Verification popup used for registration. It adds no behaviour to GoodPopupVerify.
/// </summary>
public class GoodPopupRegister : GoodPopupVerify {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
