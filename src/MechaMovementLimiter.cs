/*
 * Clamps this object's position each frame to x from -19 to 19 and y from -18 to 18.5, leaving z
 * unchanged.
 */
using UnityEngine;

public class MechaMovementLimiter : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		// Each bound is checked separately against the freshly written position, so (25, -30)
		// becomes (19, -18) within a single frame.
		if(transform.gameObject.transform.position.x < -19)
			transform.gameObject.transform.position = new Vector3(-19, transform.gameObject.transform.position.y, transform.gameObject.transform.position.z);
		
		if(transform.gameObject.transform.position.x > 19)
			transform.gameObject.transform.position = new Vector3(19, transform.gameObject.transform.position.y, transform.gameObject.transform.position.z);
		
		if(transform.gameObject.transform.position.y < -18)
			transform.gameObject.transform.position = new Vector3(transform.gameObject.transform.position.x, -18, transform.gameObject.transform.position.z);
		
		if(transform.gameObject.transform.position.y > 18.5f)
			transform.gameObject.transform.position = new Vector3(transform.gameObject.transform.position.x, 18.5f, transform.gameObject.transform.position.z);
	}
}
