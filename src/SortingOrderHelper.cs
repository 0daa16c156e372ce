/*
 * Applies a serialized sorting layer name and order to any Renderer once at Start, placing it
 * among sprites. Field changes made after Start are not applied.
 */
using UnityEngine;

public class SortingOrderHelper : MonoBehaviour
{
    #region PROPERTIES

    [SerializeField]
    private Renderer renderer;

    [SerializeField]
    public string   sortingLayer;

    [SerializeField]
    private int     sortingOrder;

    #endregion

    #region INITIALIZATION

    void Start()
    {
				renderer.sortingLayerName = sortingLayer;
				renderer.sortingOrder     = sortingOrder;
    }

    #endregion

    #region UPDATES

    void Update()
    {
    }
    #endregion
}
