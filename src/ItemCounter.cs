using System.Collections.Generic;
using UnityEngine;

public class ItemCounter : MonoBehaviour {

    [SerializeField] private List<UIToggle> toggles;

	void Start () {
	    
	}
	
	void Update () {
	    
	}

    /// <summary>
    /// Turns off whichever toggle is active in group 0; when none is active, activeToggle is null and
    /// setting value throws.
    /// </summary>
    public void CurrentItemIndicator()
    {
        UIToggle activeToggle;
        activeToggle = UIToggle.GetActiveToggle(0);
        activeToggle.value = false;
    }
}
