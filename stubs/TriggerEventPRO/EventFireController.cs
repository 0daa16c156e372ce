// Stand-in for TriggerEventPRO's EventFireController: keeps the Start/Fire/IdleUpdate/TargetUpdate delegates; a host raises them.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Never fires by itself: nothing here watches targets or counts down a fire interval, so the
    /// delegates run only when a host calls the Raise methods, unlike TriggerEventPRO's self-timed
    /// controller.
    /// </summary>
    public class EventFireController : MonoBehaviour
    {
        public delegate void OnStartDelegate();
        public delegate void OnFireDelegate(List<Target> targets);
        public delegate void OnIdleUpdateDelegate();
        public delegate void OnTargetUpdateDelegate(List<Target> targets);

        OnStartDelegate onStart;
        OnFireDelegate onFire;
        OnIdleUpdateDelegate onIdleUpdate;
        OnTargetUpdateDelegate onTargetUpdate;

        public void AddOnStartDelegate(OnStartDelegate del)
        {
            onStart -= del;
            onStart += del;
        }

        public void RemoveOnStartDelegate(OnStartDelegate del)
        {
            onStart -= del;
        }

        public void AddOnFireDelegate(OnFireDelegate del)
        {
            onFire -= del;
            onFire += del;
        }

        public void RemoveOnFireDelegate(OnFireDelegate del)
        {
            onFire -= del;
        }

        public void AddOnIdleUpdateDelegate(OnIdleUpdateDelegate del)
        {
            onIdleUpdate -= del;
            onIdleUpdate += del;
        }

        public void RemoveOnIdleUpdateDelegate(OnIdleUpdateDelegate del)
        {
            onIdleUpdate -= del;
        }

        public void AddOnTargetUpdateDelegate(OnTargetUpdateDelegate del)
        {
            onTargetUpdate -= del;
            onTargetUpdate += del;
        }

        public void RemoveOnTargetUpdateDelegate(OnTargetUpdateDelegate del)
        {
            onTargetUpdate -= del;
        }

        public void RaiseStart()
        {
            onStart?.Invoke();
        }

        public void RaiseFire(List<Target> targets)
        {
            onFire?.Invoke(targets);
        }

        public void RaiseIdleUpdate()
        {
            onIdleUpdate?.Invoke();
        }

        public void RaiseTargetUpdate(List<Target> targets)
        {
            onTargetUpdate?.Invoke(targets);
        }
    }
}
