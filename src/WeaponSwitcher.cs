using UnityEngine;

/// <summary>
/// Defines no fields or behaviour of its own beyond empty Unity callbacks.
/// </summary>
public class WeaponSwitcher : MonoBehaviour
{
    // Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
