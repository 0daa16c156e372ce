using UnityEngine;

[ExecuteInEditMode]
public class ScaleWidthCamera : MonoBehaviour
{
	public int targetWidth = 640;
    public float pixelsToUnits = 100;

    // Use this for initialization
    void Start()
    {
       	Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        // This keeps targetWidth pixels across. A 1080x1920 screen gives 1138, so the size is 5.69
        // and the view is 6.4 units wide.
        int constantWidthSize = Mathf.RoundToInt(targetWidth / (float)Screen.width * Screen.height);
        GetComponent<Camera>().orthographicSize = constantWidthSize / pixelsToUnits / 2;
    }

	void OnEnable()
	{
	}
}
