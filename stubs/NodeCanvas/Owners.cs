// Stand-in for NodeCanvas's GraphOwner, FSMOwner, BehaviourTreeOwner and IState: the graphs are editor data and are not
// rebuilt; an owner keeps its running/paused state (started on enable, stopped on disable) and the events sent to it.
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class GraphOwner : MonoBehaviour
    {
        public List<string> sentEvents = new List<string>();
        public object lastEventValue;

        public bool isRunning { get; private set; }

        public bool isPaused { get; private set; }

        protected void OnEnable()
        {
            StartBehaviour();
        }

        protected void OnDisable()
        {
            StopBehaviour();
        }

        public void StartBehaviour()
        {
            isRunning = true;
            isPaused = false;
        }

        public void StopBehaviour()
        {
            isRunning = false;
            isPaused = false;
        }

        public void PauseBehaviour()
        {
            if (isRunning)
            {
                isRunning = false;
                isPaused = true;
            }
        }

        public void SendEvent(string eventName, object eventValue = null)
        {
            Debug.Log(name + ": graph event " + eventName);
            sentEvents.Add(eventName);
            lastEventValue = eventValue;
        }

        public static void SendGlobalEvent(string eventName)
        {
            foreach (GraphOwner owner in FindObjectsOfType<GraphOwner>())
            {
                owner.SendEvent(eventName);
            }
        }
    }
}

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : GraphOwner
    {
    }

    public interface IState
    {
        string name { get; }
    }
}

namespace NodeCanvas.BehaviourTrees
{
    public class BehaviourTreeOwner : GraphOwner
    {
    }
}
