// Stand-in for UnityEngine.GameObject: components, activation, tags, lookup by name/tag, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool asset;
        internal SceneData sceneData;

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when the tag is not defined in the
        /// tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            sceneData = SceneManager.Target;
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset)
            {
                live.Add(this);
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => !destroyed && self && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        internal bool Live => !asset && activeInHierarchy;
        public Scene scene => new Scene(transform.root.gameObject.sceneData);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (self == value)
            {
                return;
            }
            bool was = Live;
            self = value;
            if (Live && !was)
            {
                Host.Wake(this);
            }
            else if (was && !Live)
            {
                Host.Sleep(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        static void Collect(GameObject g, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !g.activeInHierarchy)
            {
                return;
            }
            found.AddRange(g.GetComponents(type));
            foreach (Transform child in g.transform.children.ToArray())
            {
                Collect(child.gameObject, type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in live)
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                if (name.Contains('/'))
                {
                    string path = g.transform.Path();
                    if (name.StartsWith("/") ? path == name : path.EndsWith("/" + name))
                    {
                        return g;
                    }
                }
                else if (g.name == name)
                {
                    return g;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        static readonly object NoArg = new object();
        public void SendMessage(string methodName) => Send(methodName, NoArg, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Send(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, NoArg, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, NoArg, options);

        /// <summary>
        /// The options argument is ignored: no error is logged when nothing receives, even with
        /// RequireReceiver, unlike Unity.
        /// </summary>
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Transform t in GetComponentsInChildren<Transform>())
            {
                t.gameObject.Send(methodName, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal bool Send(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                object[] args = value == NoArg ? new object[0] : new[] { value };
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                {
                    received |= !b.destroyed && Host.Call(b, methodName, args, out _);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
            return received;
        }
    }
}
