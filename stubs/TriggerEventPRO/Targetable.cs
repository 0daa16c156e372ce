// Stand-in for TriggerEventPRO's Targetable: keeps the OnHit delegates; OnHit (called by a trigger, host or test) raises them.
using UnityEngine;

namespace PathologicalGames
{
    public class Targetable : MonoBehaviour
    {
        public delegate void OnHitDelegate(EventInfoList eventInfoList, Target target);

        OnHitDelegate onHit;

        public void AddOnHitDelegate(OnHitDelegate del)
        {
            onHit -= del;
            onHit += del;
        }

        public void OnHit(EventInfoList eventInfoList, Target target)
        {
            onHit?.Invoke(eventInfoList, target);
        }
    }
}
