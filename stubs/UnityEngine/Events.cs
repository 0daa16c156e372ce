// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners and serialized
// persistent calls (target + methodName, invoked by reflection after the runtime listeners).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        [NonSerialized]
        List<Delegate> runtime;

        internal List<Delegate> Listeners => runtime ??= new List<Delegate>();

        public void RemoveAllListeners() => Listeners.Clear();

        internal void CallPersistent(params object[] args)
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                IEnumerable<object> targets = call.target is GameObject g ? g.components.OfType<MonoBehaviour>() : new object[] { call.target };
                foreach (object t in targets.Where(t => (Object)t).ToArray())
                {
                    Host.Call(t, call.methodName, args, out _);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Listeners.Add(call);
        public void RemoveListener(UnityAction call) => Listeners.Remove(call);
        /// <summary>
        /// Runtime listeners run before persistent calls here, whereas Unity runs persistent calls
        /// first.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction a in Listeners.ToArray())
            {
                a();
            }
            CallPersistent();
        }
    }
}
