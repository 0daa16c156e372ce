// Stand-in for UnityEngine.SceneManagement and Application: a list of loaded scenes; loads happen at the end of
// the frame (or at the start of the next Host.Frame) and raise Host.SceneLoading so the host builds the objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal class SceneData
    {
        public string name;
        public bool loaded = true;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return GameObject.live.Where(g => g.transform.parentT == null && g.sceneData == d).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly SceneData ddol = new SceneData { name = "DontDestroyOnLoad" };
        static readonly Queue<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new Queue<(string, LoadSceneMode, AsyncOperation)>();
        static SceneData active, loading;

        static SceneData Active
        {
            get
            {
                if (active == null)
                {
                    active = new SceneData { name = "" };
                    loaded.Add(active);
                }
                return active;
            }
        }

        // New objects belong to the scene being loaded, else to the active scene.
        internal static SceneData Target => loading ?? Active;

        // Objects of a scene being built wake once the whole scene is there, as in Unity.
        internal static bool Holds(GameObject g) => loading != null && g.transform.root.gameObject.sceneData == loading;

        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => new Scene(Active);
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);
        public static Scene[] GetAllScenes() => loaded.Select(d => new Scene(d)).ToArray();

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            active = scene.data;
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Enqueue((sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Enqueue((sceneName, mode, op));
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            SceneData d = loaded.FirstOrDefault(x => x.name == sceneName);
            if (d == null || loaded.Count == 1)
            {
                Debug.LogError("Can't unload scene " + sceneName);
                return false;
            }
            foreach (GameObject g in new Scene(d).GetRootGameObjects())
            {
                Host.DestroyNow(g);
            }
            d.loaded = false;
            loaded.Remove(d);
            if (active == d)
            {
                active = loaded[0];
            }
            return true;
        }

        internal static bool ProcessNext()
        {
            if (loading != null || pending.Count == 0)
            {
                return false;
            }
            var (name, mode, op) = pending.Dequeue();
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in GameObject.live.ToArray())
                {
                    if (g.transform.parentT == null && g.sceneData != ddol)
                    {
                        Host.DestroyNow(g);
                    }
                }
                loaded.ForEach(d => d.loaded = false);
                loaded.Clear();
            }
            var scene = new SceneData { name = name };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                active = scene;
            }
            loading = scene;
            try
            {
                Host.RaiseSceneLoading(name);
            }
            finally
            {
                loading = null;
            }
            foreach (GameObject g in GameObject.live.Where(g => g.transform.parentT == null).ToArray())
            {
                Host.Wake(g);
            }
            if (op != null)
            {
                op.isDone = true;
            }
            return true;
        }

        internal static void Clear()
        {
            loaded.Clear();
            pending.Clear();
            active = loading = null;
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// This is settable here and is Android unless changed, whereas Unity's
        /// Application.platform is read-only and reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string lastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            // This only records and logs the URL, while Unity's OpenURL hands it to the operating
            // system to open.
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        internal static void Clear()
        {
            platform = RuntimePlatform.Android;
            targetFrameRate = -1;
            lastOpenedURL = null;
        }
    }
}
