/*
 * A loading popup that plays its sprite animation on Start when one is assigned.
 */
using UnityEngine;

public class GoodPopupLoading : GoodPopupWindow {
	[SerializeField] private UI2DSpriteAnimation anim;
	
	void Start () {
		if (anim != null) {			
			anim.Play();
		}
	}
}
