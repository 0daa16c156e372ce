using UnityEngine;

/// <summary>
/// Holds the current attack mode, Melee or Shoot. This class itself only stores it.
/// </summary>
public class AttackBuffer : MonoBehaviour {

	public enum Mode
	{
		Melee,
		Shoot
	}

	public Mode currentMode;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
