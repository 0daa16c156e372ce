using UnityEngine;

[ExecuteInEditMode]
public class PixelDensityCamera : MonoBehaviour
{
	public float pixelsToUnits = 100;

	// Update is called once per frame
	void Update()
	{
		// One world unit spans pixelsToUnits screen pixels. For example, a height of 1920 at 100
		// gives a size of 9.6.
		GetComponent<Camera>().orthographicSize = Screen.height / pixelsToUnits / 2;
	}
}
