// Stand-in for the Unity player loop: Host runs frames (Start, Invoke timers, Update, coroutines, LateUpdate),
// the life cycle messages (found by reflection), and holds Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameStep = 1f / 60f;
        public static event Action Resetting;
        public static event Action<string> SceneLoading;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        public static void Frame()
        {
            WWW.Poll(true);
            Time.unscaledDeltaTime = FrameStep;
            // Each frame adds exactly FrameStep times timeScale, so deltaTime never varies;
            // Unity's deltaTime measures the real time the last frame took.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.unscaled += FrameStep;
            Time.scaled += Time.deltaTime;
            Time.frameCount++;
            Flush();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e)
                    {
                        b.StartCoroutine(e);
                    }
                }
            }
            foreach (Invocation i in invokes.OrderBy(i => i.at).ToArray())
            {
                if (i.at <= Time.scaled + 1e-6 && invokes.Contains(i))
                {
                    invokes.Remove(i);
                    if (!Call(i.owner, i.method, new object[0], out _))
                    {
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    }
                }
            }
            Run("Update");
            RunCoroutines();
            Run("LateUpdate");
            Flush();
            Input.ResetFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static void Seconds(float s)
        {
            double end = Time.scaled + s - 1e-6;
            RunUntil(() => Time.scaled >= end);
        }

        public static bool RunUntil(Func<bool> done, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                Frame();
            }
            return done();
        }

        public static void Reset()
        {
            foreach (GameObject g in GameObject.live.ToArray())
            {
                if (g.transform.parentT == null)
                {
                    DestroyNow(g);
                }
            }
            GameObject.live.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            SceneManager.Clear();
            Resources.Clear();
            WWW.pending.Clear();
            Time.scaled = Time.unscaled = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = FrameStep;
            Application.Clear();
            Resetting?.Invoke();
        }

        // Scene loads and destroys requested so far; outside a frame they happen at once.
        internal static void Flush()
        {
            while (SceneManager.ProcessNext() || pendingDestroy.Count > 0)
            {
                foreach (Object o in pendingDestroy.ToArray())
                {
                    pendingDestroy.Remove(o);
                    DestroyNow(o);
                }
            }
        }

        internal static void RaiseSceneLoading(string name) => SceneLoading?.Invoke(name);

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.Live;

        static void Run(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Runs(b))
                {
                    Call(b, message);
                }
            }
        }

        // ---- life cycle ----

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static void Wake(GameObject root)
        {
            foreach (GameObject g in Tree(root).ToArray())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!g.Live || SceneManager.Holds(g))
                    {
                        break;
                    }
                    if (b.destroyed)
                    {
                        continue;
                    }
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        behaviours.Add(b);
                        Call(b, "Awake");
                    }
                    if (b.enabled && !b.enableCalled && g.Live && !b.destroyed)
                    {
                        b.enableCalled = true;
                        Call(b, "OnEnable");
                    }
                }
            }
        }

        internal static void Sleep(GameObject root)
        {
            foreach (GameObject g in Tree(root).ToArray())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    Disable(b);
                    b.StopAllCoroutines();
                }
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (c is MonoBehaviour b && b.awoken && !b.destroyed)
            {
                if (b.enabled)
                {
                    Wake(b.gameObject);
                }
                else
                {
                    Disable(b);
                }
            }
        }

        /// <summary>
        /// A Transform passed here is silently left in place; Unity refuses to destroy a Transform
        /// and logs an error saying to destroy its GameObject instead.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o == null)
            {
                return;
            }
            if (o is GameObject g)
            {
                GameObject[] tree = Tree(g).ToArray();
                Sleep(g);
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.components.ToArray())
                    {
                        Kill(c);
                    }
                    x.destroyed = true;
                    GameObject.live.Remove(x);
                }
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                }
                Kill(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(o is Transform))
            {
                o.destroyed = true;
            }
        }

        static void Kill(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- reflection ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    MethodInfo[] found = t.GetMethods(flags).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
                    m = found.FirstOrDefault(x => x.GetParameters().Length == argc) ?? found.FirstOrDefault();
                }
                methods[(type, name, argc)] = m;
            }
            return m;
        }

        internal static object Call(object target, string name) => Call(target, name, new object[0], out object r) ? r : null;

        // Calls the named method with zero or one argument; false when the type has none.
        internal static bool Call(object target, string name, object[] args, out object result)
        {
            result = null;
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            int n = m.GetParameters().Length;
            object[] pass = n == args.Length ? args : n == 0 ? new object[0] : new object[] { null };
            Type pt = n == 1 ? m.GetParameters()[0].ParameterType : null;
            if (pt != null && pt.IsPrimitive && pass[0] is IConvertible && pass[0].GetType() != pt)
            {
                pass = new[] { Convert.ChangeType(pass[0], pt) };
            }
            try
            {
                result = m.Invoke(target, pass);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string method, object[] args)
        {
            if (!Call(owner, method, args, out object r) || !(r is IEnumerator e))
            {
                Debug.LogError("Coroutine '" + method + "' couldn't be started!");
                return null;
            }
            return StartCoroutine(owner, e, method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.Where(c => match(c)))
            {
                c.done = true;
            }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.done || c.owner.destroyed)
                {
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        foreach (Coroutine waiter in coroutines.Where(x => x.wait == c && !x.done).ToArray())
                        {
                            Step(waiter);
                        }
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.frame = Time.frameCount;
                c.resumeAt = y is WaitForSeconds w ? Time.scaled + w.seconds - 1e-6 : 0;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.scaled >= c.resumeAt && Time.frameCount > c.frame;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value resumes after the next frame's Update; Unity resumes its
                // end-of-frame and fixed-update waits at those other points of the frame instead.
                default: return Time.frameCount > c.frame;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && Ready(c))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        internal static double scaled, unscaled;
        public static float deltaTime { get; internal set; } = Host.FrameStep;
        public static float unscaledDeltaTime { get; internal set; } = Host.FrameStep;
        public static float time => (float)scaled;
        /// <summary>
        /// Grows only by FrameStep per simulated frame, not with wall-clock time as Unity's does,
        /// so it stands still between Frame calls.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaled;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context is ignored here; in the Unity editor it names the object to highlight when
        /// the message is selected.
        /// </summary>
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }
}
