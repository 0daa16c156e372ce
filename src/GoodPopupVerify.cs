using UnityEngine;

public class GoodPopupVerify : GoodPopupInput {

    [SerializeField]
    public UIToggle toggle;

    /// <summary>
    /// Reads the toggle directly, so it fails when the toggle is not assigned.
    /// </summary>
    public bool ToogleValue
    {
        get {
            return toggle.value;
        }
    }


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void OpenLink()
    {
        Application.OpenURL("http://www.game-site.example/terms");
    }
}
