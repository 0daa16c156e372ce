/*
 * Popup window carrying a freely settable duration value, stored unchecked.
 */
using UnityEngine;

public class GoodPopupTimed : GoodPopupWindow {
    private float duration;
    
    public float Duration {
        get {
            return duration;
        }
        set {
            duration = value;
        }
    }
    
}
