/*
 * Applies a serialized sorting layer name and order to a TrailRenderer once at Start, so the trail
 * draws in the chosen layer. Field changes made after Start have no effect.
 */
using UnityEngine;

public class S : MonoBehaviour {

	#region PROPERTIES

	[SerializeField]
	private TrailRenderer   trail;

	[SerializeField]
	public string   sortingLayer;

	[SerializeField]
	private int     sortingOrder;

	#endregion

	#region INITIALIZATION

	void Start()
	{
		trail.sortingLayerName = sortingLayer;
		trail.sortingOrder     = sortingOrder;
	}

	#endregion

	#region UPDATES

	void Update()
	{
	}
	#endregion
}
