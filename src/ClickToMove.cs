/*
 * On each left click, casts a ray from the main camera through the cursor and sends the
 * NavMeshAgent to the hit point.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class ClickToMove : MonoBehaviour
{
	NavMeshAgent navAgent;

	void Awake () {
		navAgent = GetComponent<NavMeshAgent>();
	}

	void Update () {
		if ( Input.GetMouseButtonDown(0) ) {
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
				navAgent.SetDestination(hit.point);
			}
		}
	}
}
