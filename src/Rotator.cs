using System.Collections;
using System.Collections.Generic;
using EasyEditor;
using UnityEngine;

/// <summary>
/// Rotates the object stepAngle degrees at a time around a pivot in the XY plane, waiting
/// stepDuration between steps.
/// </summary>
public class Rotator : MonoBehaviour
{
    public Transform pivotObject;

    public float pivotDistance; //distance of rotation pivot from center of object(bottom of object)
    public float direction; //direction of rotation. set to positive (+) for clockwise, negative (-) for counter-clockwise
    public float steps; //number of rotation steps
    public float stepAngle; //angle (in degrees) of the rotation after each step
    public float stepDuration; //duration of each step

    private Vector3 pivot;

	// Use this for initialization
	void Start () {
	    
	}

    [Inspector]
    public void StartRotation()
    {
       StopCoroutine("RotateAroundPivot");
        StartCoroutine("RotateAroundPivot");
    }

	IEnumerator RotateAroundPivot() {
        // steps is a float, so a fractional count rounds up, e.g. 2.5 gives three steps.
        float count = steps;

	    if (pivotObject != null)
	    {
            pivot = this.pivotObject.position;
        }
	    else
	    {
            // The pivot is taken once at the start, pivotDistance below the object, with z forced
            // to 0.
            pivot = new Vector3(transform.position.x, transform.position.y - pivotDistance, 0);
        }

	    while (count > 0) {
	        transform.RotateAround(pivot, new Vector3(0, 0, direction), stepAngle);
	        count--;
	        yield return new WaitForSeconds(stepDuration);
	    }

	    yield return null;
	}

}
