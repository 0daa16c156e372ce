/*
 * Tells listeners when its object stops using a path: disabling it fires OnFinishedUsingPath once,
 * then drops every subscriber, so a later disable fires nothing until new ones subscribe.
 */
using UnityEngine;

public class PathUser : MonoBehaviour {
    public delegate void FinishedUsingPath();
    public event FinishedUsingPath OnFinishedUsingPath;

    public PathUser()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        if(OnFinishedUsingPath != null)
        {
            OnFinishedUsingPath.Invoke();
        }
        OnFinishedUsingPath = null;
    }
}
