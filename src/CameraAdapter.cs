using UnityEngine;

/**
 * Utility component for simple Pro Camera 2D usage
 * To use, simple add this to the GameObject intend to focus on and set to Pro Camera 2D
 * Then call FocusCamera() whenever you want the camera to focus your character only
 */
public class CameraAdapter : MonoBehaviour
{
	#region Public Methods

	[SerializeField]
	private float influenceX;
	[SerializeField]
	private float influenceY;
	public bool startOnAwake;

	/// <summary>
	/// Registering in Awake requires ProCamera2D.Instance to already exist when this object wakes.
	/// </summary>
	private void Awake()
	{
		if(startOnAwake)
		{
			AddToCamera();
		}
	}

	/// <summary>
	/// Clears every camera target and re-adds only this transform with full weights, so the view
	/// centres on this object alone; the 0.12 duration applies to the new target's transition.
	/// </summary>
	public void FocusCamera()
	{
		// Remove all character's subjects from the camera but don't move the camera (pass 0 as transition time)
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets(0);

		Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(transform, 1, 1, 0.12f);
	}

	public void AddToCamera()
	{
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(transform, influenceX, influenceY, 0f);
	}

	/// <summary>
	/// Passes 0 as the transition duration.
	/// </summary>
	public void RemoveFromCamera()
	{
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveCameraTarget(transform, 0);
	}
	#endregion

	#region Left blank, used typically to add child logic
	
	
	void OnDespawned()
	{
	}
	

	void Start()
	{
	}
	
	
	void Update()
	{
	}
	#endregion
}
