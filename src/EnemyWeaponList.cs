using UnityEngine;

/// <summary>
/// Has no members or behaviour of its own.
/// </summary>
public class EnemyWeaponList : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
