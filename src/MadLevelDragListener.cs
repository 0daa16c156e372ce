/*
 * In the scene named MapScene, turns the map's drag component off while this object is enabled and
 * back on when it is disabled.
 */
using UnityEngine;
using MadLevelManager;
using UnityEngine.SceneManagement;

public class MadLevelDragListener : MonoBehaviour {
    private MadDragStopDraggable madDrag;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    public void OnEnable()
    {
        // Any exception, such as no drag component being found, is caught and ignored, so enabling
        // never throws.
        try
        {
            if (SceneManager.GetActiveScene().name == "MapScene")
            {
                madDrag = FindObjectOfType<MadDragStopDraggable>();
                madDrag.enabled = false;
            }
        }
        catch
        {
        }
    }

    public void OnDisable()
    {
        try
        {
            if (SceneManager.GetActiveScene().name == "MapScene")
            {
                madDrag.enabled = true;
            }
        }
        catch
        {
        }
    }
}
