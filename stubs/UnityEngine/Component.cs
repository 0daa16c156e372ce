// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke, messages via Host).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;

        public override string name
        {
            get => go?.name;
            set => go.name = value;
        }

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        public bool CompareTag(string t) => go.CompareTag(t);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    Host.EnabledChanged(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Host.StartCoroutine(this, methodName, new object[0]);
        public Coroutine StartCoroutine(string methodName, object value) => Host.StartCoroutine(this, methodName, new[] { value });
        public void StopCoroutine(string methodName) => Host.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.root == routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutines(c => ReferenceEquals(c, routine));
        public void StopAllCoroutines() => Host.StopCoroutines(c => ReferenceEquals(c.owner, this));

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is 0 until done and then 1, unlike Unity, which reports fractional load
        /// progress.
        /// </summary>
        public float progress => isDone ? 1 : 0;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }
}
