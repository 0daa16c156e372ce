using UnityEngine;

public class TempUnsubscribe : MonoBehaviour
{

    public UILabel minInput;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnButtonClick()
    {
        // Needs a BackendController in the scene; FindObjectOfType returns null otherwise.
        BackendController backend = FindObjectOfType<BackendController>();
        backend.Unsubscribe(minInput.text);
    }
}
