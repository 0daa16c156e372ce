/*
 * Forwards the end of scene loading to a NodeCanvas state machine: while enabled it is subscribed
 * to SceneLoader.OnFinished and sends the OnFinishedLoading event to its FSM owner.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using NodeCanvas.StateMachines;

public class SceneLoaderListener : MonoBehaviour
{
    public FSMOwner owner;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Removing first keeps a single subscription across repeated enables.
        SceneLoader.OnFinished -= OnSceneLoadingFinished;
        SceneLoader.OnFinished += OnSceneLoadingFinished;
    }

    private void OnDisable()
    {
        SceneLoader.OnFinished -= OnSceneLoadingFinished;
    }

    private void OnDestroy()
    {
        SceneLoader.OnFinished -= OnSceneLoadingFinished;
    }

    void OnSceneLoadingFinished()
    {
        owner.SendEvent("OnFinishedLoading");
    }
}
