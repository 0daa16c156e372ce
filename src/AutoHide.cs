/*
 * Hides the current popup through the popup manager whenever Escape is pressed.
 */
using UnityEngine;
using Elnovex;

public class AutoHide : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ElnovexSingleton<GoodPopupManager>.instance.HidePopup();
		}
	}
}
