// Stand-in for TriggerEventPRO's TargetTracker, AreaTargetTracker and EventTrigger: keep range data and the not-detected delegates.
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Detects nothing; not-detected delegates run only through RaiseNotDetected, unlike
    /// TriggerEventPRO's detecting tracker.
    /// </summary>
    public class TargetTracker : MonoBehaviour
    {
        public delegate void OnNotDetectedDelegate(TargetTracker source, Target target);

        OnNotDetectedDelegate onNotDetected;

        public void AddOnNotDetectedDelegate(OnNotDetectedDelegate del)
        {
            onNotDetected -= del;
            onNotDetected += del;
        }

        public void RemoveOnNotDetectedDelegate(OnNotDetectedDelegate del)
        {
            onNotDetected -= del;
        }

        public void RaiseNotDetected(Target target)
        {
            onNotDetected?.Invoke(this, target);
        }
    }

    public class AreaTargetTracker : TargetTracker
    {
        public Vector3 range = Vector3.one;
    }

    public class EventTrigger : AreaTargetTracker
    {
        public Vector3 endRange = Vector3.one;
    }
}
