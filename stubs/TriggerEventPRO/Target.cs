// Stand-in for TriggerEventPRO's Target, EventInfo and EventInfoList: a detected transform and named event values.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public struct Target
    {
        public Transform transform;

        public Target(Transform transform)
        {
            this.transform = transform;
        }
    }

    public struct EventInfo
    {
        public string name;
        public float value;
    }

    public class EventInfoList : List<EventInfo>
    {
    }
}
