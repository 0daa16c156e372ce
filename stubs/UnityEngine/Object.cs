// Stand-in for UnityEngine.Object and ScriptableObject: destroyed objects compare equal to null; Instantiate deep-copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name
        {
            get => objName;
            set => objName = value;
        }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position, rotation);

        // Destroy happens at the end of the frame (or at the start of the next Host.Frame when called outside one).
        public static void Destroy(Object obj)
        {
            if (!Dead(obj) && !Host.pendingDestroy.Contains(obj))
            {
                Host.pendingDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null)
            {
                // Unity accepts only root objects and warns otherwise; this stub instead marks the
                // root of whatever object it is given.
                g.transform.root.gameObject.sceneData = SceneManagement.SceneManager.ddol;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in GameObject.live.ToArray())
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    found.Add(g);
                }
                found.AddRange(g.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            }
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            so.Wake();
            return so;
        }

        internal void Wake()
        {
            Host.Call(this, "Awake");
            Host.Call(this, "OnEnable");
        }
    }
}
