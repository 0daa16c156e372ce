/*
 * Offers a float property that logs each assignment and a wait routine that returns NodeCanvas
 * statuses.
 */
using UnityEngine;
using NodeCanvas;

public class DataBindExample : MonoBehaviour
{
	[SerializeField]
	private float _myFloat;

	public float myFloat {
		get {return _myFloat;}
		set {
			_myFloat = value;
			Debug.Log("Property value set to: " + value );
		}
	}

	private float timer;
	public Status WaitAction(float waitTime)
	{
		// The check runs before deltaTime is added, and the reset lets the wait run again.
		if (timer >= waitTime) {
			timer = 0;
			return Status.Success;
		}
		timer += Time.deltaTime;
		return Status.Running;
	}
	

}
