// Stand-in for UnityEngine.Resources, and Instantiate's deep copy (Cloner).
// Resources.Load(path) reads <AppContext.BaseDirectory>/Resources/<path>.json (null when absent), cached per path.
// A prefab: {"name", "active", "tag", "position"/"rotation"(euler)/"scale" {"x","y","z"},
//   "components": [{"type": "Full.TypeName", "enabled": bool, "fields": {name: value}}], "children": [same shape]}
// is built as an inactive asset (no Awake); Instantiate makes live copies.
// A ScriptableObject asset: {"type": "Full.TypeName", "fields": {...}}.
// Field values go through Newtonsoft, except {"$ref": "Child/Grandchild"} (object in the same prefab by path from the
// root, "" = root: the GameObject, its Transform or the component of the field's type) and {"$asset": "Folder/Name"}
// (another resource), allowed anywhere, also in arrays/lists and nested plain [Serializable] objects filled field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        // Paths are matched without regard to case, as Unity does.
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Clear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue(path, out Object asset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
                string file = Directory.EnumerateFiles(dir, "*.json", SearchOption.AllDirectories)
                    .FirstOrDefault(f => string.Equals(Path.GetRelativePath(dir, f), path + ".json", StringComparison.OrdinalIgnoreCase));
                if (file == null)
                {
                    return null;
                }
                var json = JObject.Parse(File.ReadAllText(file));
                if (json["components"] == null && json["type"] != null)
                {
                    var so = (ScriptableObject)Activator.CreateInstance(FindType((string)json["type"]), true);
                    so.name = Path.GetFileName(path);
                    cache[path] = so;
                    Fill(so, json["fields"] as JObject, null);
                    so.Wake();
                    asset = so;
                }
                else
                {
                    var fills = new List<(Component, JObject)>();
                    GameObject root = Build(json, Path.GetFileName(path), fills);
                    cache[path] = asset = root;
                    foreach (var (c, fields) in fills)
                    {
                        Fill(c, fields, root);
                    }
                }
            }
            return Adapt(asset, type);
        }

        static GameObject Build(JObject j, string defaultName, List<(Component, JObject)> fills)
        {
            var g = new GameObject((string)j["name"] ?? defaultName, true);
            g.self = (bool?)j["active"] ?? true;
            g.tag = (string)j["tag"] ?? g.tag;
            Transform t = g.transform;
            t.localPosition = j["position"]?.ToObject<Vector3>() ?? Vector3.zero;
            t.localEulerAngles = j["rotation"]?.ToObject<Vector3>() ?? Vector3.zero;
            t.localScale = j["scale"]?.ToObject<Vector3>() ?? Vector3.one;
            foreach (JObject cj in j["components"] ?? new JArray())
            {
                Type type = FindType((string)cj["type"]);
                Component c = type == typeof(Transform) ? t : (Component)Activator.CreateInstance(type, true);
                if (c != t)
                {
                    g.Attach(c);
                }
                if (c is Behaviour b && cj["enabled"] != null)
                {
                    b.enabled = (bool)cj["enabled"];
                }
                if (cj["fields"] is JObject f)
                {
                    fills.Add((c, f));
                }
            }
            foreach (JObject child in j["children"] ?? new JArray())
            {
                Build(child, "GameObject", fills).transform.SetParent(t, false);
            }
            return g;
        }

        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                try
                {
                    AppDomain.CurrentDomain.Load("Assembly-CSharp");
                }
                catch (IOException)
                {
                }
                Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
                type = all.Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                    ?? all.SelectMany(a => a.GetExportedTypes()).FirstOrDefault(x => x.Name == name)
                    ?? throw new TypeLoadException("Resources: no type " + name);
                types[name] = type;
            }
            return type;
        }

        static void Fill(object target, JObject fields, GameObject root)
        {
            foreach (var p in fields ?? new JObject())
            {
                MemberInfo m = Cloner.Member(target.GetType(), p.Key);
                if (m is FieldInfo f)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, root));
                }
                else if (m is PropertyInfo pi)
                {
                    // Unity's serialization restores only fields, but here a writable property
                    // found by Member is also set, which runs its setter.
                    pi.SetValue(target, Convert(p.Value, pi.PropertyType, root));
                }
                else
                {
                    Debug.LogWarning("Resources: no field " + p.Key + " on " + target.GetType());
                }
            }
        }

        static object Convert(JToken tok, Type t, GameObject root)
        {
            if (tok.Type == JTokenType.Null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (tok is JObject o && (o["$ref"] != null || o["$asset"] != null))
            {
                Object found = o["$asset"] != null ? Load((string)o["$asset"])
                    : (string)o["$ref"] == "" ? root : root?.transform.Find((string)o["$ref"])?.gameObject;
                return Adapt(found, t);
            }
            if (tok is JArray a && (t.IsArray || Cloner.IsList(t)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = t.IsArray ? Array.CreateInstance(et, a.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < a.Count; i++)
                {
                    object v = Convert(a[i], et, root);
                    if (t.IsArray)
                    {
                        list[i] = v;
                    }
                    else
                    {
                        list.Add(v);
                    }
                }
                return list;
            }
            if (tok is JObject jo && Cloner.IsPlain(t))
            {
                object v = Cloner.New(t);
                Fill(v, jo, root);
                return v;
            }
            return tok.ToObject(t);
        }

        static Object Adapt(Object found, Type t)
        {
            if (found == null || t.IsInstanceOfType(found))
            {
                return found;
            }
            GameObject g = found as GameObject ?? (found as Component)?.gameObject;
            if (g == null)
            {
                return null;
            }
            return t == typeof(GameObject) ? g : typeof(Component).IsAssignableFrom(t) || t.IsInterface ? g.GetComponent(t) : null;
        }
    }

    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] core = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Classes and structs that Unity serializes field by field.
        internal static bool IsPlain(Type t) => !typeof(Object).IsAssignableFrom(t) && !t.IsPrimitive && !t.IsEnum && !t.IsInterface
            && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);

        internal static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static MemberInfo Member(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo m = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
                if (m != null && (!(m is PropertyInfo p) || p.CanWrite))
                {
                    return m;
                }
            }
            return null;
        }

        // Serialized fields: stand-in classes (this assembly) keep all their state; game classes only public or
        // [SerializeField] ones, as Unity does. Delegates and [NonSerialized] fields are never copied.
        static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && !core.Contains(t); t = t.BaseType)
                {
                    // Unity leaves readonly fields out of serialization, but here a readonly field
                    // of a game class is still copied if it is public or marked SerializeField. A
                    // clone then gets the source's value rather than the initializer's.
                    list.AddRange(t.GetFields(flags).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true))));
                }
                fieldCache[type] = fields = list.ToArray();
            }
            return fields;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (Copy(f.GetValue(from), map, out object v))
                {
                    f.SetValue(to, v);
                }
            }
        }

        static bool Copy(object v, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return true;
            }
            if (v is Object o)
            {
                copy = map.TryGetValue(o, out object m) ? m : o;
                return true;
            }
            Type t = v.GetType();
            if (t.IsArray || IsList(t))
            {
                var src = (IList)v;
                IList list = t.IsArray ? Array.CreateInstance(t.GetElementType(), src.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < src.Count; i++)
                {
                    Copy(src[i], map, out object e);
                    if (t.IsArray)
                    {
                        list[i] = e;
                    }
                    else
                    {
                        list.Add(e);
                    }
                }
                copy = list;
                return true;
            }
            if (!IsPlain(t))
            {
                return t.IsValueType;
            }
            if (t.IsValueType)
            {
                CopyFields(v, copy, map);
                return true;
            }
            // Through map, a plain object that several fields point to stays one shared object in
            // the clone, and a cycle stops at the copy already made. Unity's serializer instead
            // copies each plain-class field separately and turns a null one into a new instance,
            // while here null stays null.
            if (!map.TryGetValue(v, out copy))
            {
                map[v] = copy = New(t);
                CopyFields(v, copy, map);
            }
            return true;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)New(so.GetType());
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = CopyTree(src, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            root.name = src.name + "(Clone)";
            Transform rt = root.transform;
            if (parent == null)
            {
                rt.localPosition = src.transform.position;
                rt.localRotation = src.transform.rotation;
            }
            else
            {
                rt.SetParent(parent, false);
            }
            if (position != null)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            foreach (Transform t in rt.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = false;
                GameObject.live.Add(t.gameObject);
            }
            root.sceneData = parent == null ? SceneManagement.SceneManager.Target : null;
            Host.Wake(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, true) { self = src.self, tag = src.tag };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    g.Attach(copy);
                    map[c] = copy;
                    if (c is Behaviour b)
                    {
                        ((Behaviour)copy).enabled = b.enabled;
                    }
                }
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
            }
            return g;
        }
    }
}
