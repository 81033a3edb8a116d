// Stand-in for the Unity engine: the frame loop, scene loading, the MonoBehaviour life cycle, Invoke,
// coroutines, Destroy and Instantiate; Time, Random, Application, Debug and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame before Time.timeScale; the launcher steps frames.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, float at)> delayed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static bool building;
        static int frame;
        internal static string pendingScene;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Every live object of the scene, active or not, oldest first.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>Takes a finished prefab out of the scene: nothing finds, updates or wakes it.</summary>
        public static void MakeAsset(GameObject go)
        {
            foreach (GameObject o in Tree(go))
            {
                o.asset = true;
                objects.Remove(o);
                pending.RemoveAll(mb => mb.gameObject == o);
            }
        }

        public static void LoadScene(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        /// <summary>One frame: Start, physics, Update, due invokes and coroutines, destroys, scene load.</summary>
        public static void Step()
        {
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.awoken && Alive(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            if (Time.deltaTime > 0) Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Live())
                if (mb.started && Alive(mb)) Call(mb, "Update", null);

            foreach (var inv in invokes.OrderBy(i => i.at).ToList())
            {
                if (inv.at > Time.time || !invokes.Remove(inv)) continue;
                if (!inv.owner.destroyed) Call(inv.owner, inv.method, null);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (frame > co.resumeFrame && Time.time >= co.resumeAt) Resume(co);
            }

            foreach (var d in delayed.ToList())
                if (d.at <= Time.time)
                {
                    delayed.Remove(d);
                    destroyQueue.Add(d.obj);
                }
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c && !c.destroyed) DestroyComponent(c);
            }
            LoadPending();
        }

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Console.WriteLine("[scene] '" + name + "' couldn't be loaded: no such scene");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyTree(go);
            Console.WriteLine("[scene] loaded " + name);
            Time.levelStart = Time.time;
            building = true;
            build();
            building = false;
            List<MonoBehaviour> woken = new List<MonoBehaviour>(pending);
            pending.Clear();
            foreach (MonoBehaviour mb in woken)
                if (!mb.destroyed && !mb.gameObject.asset && mb.gameObject.activeInHierarchy) Appear(mb);
        }

        internal static List<MonoBehaviour> Behaviours(GameObject root, bool onlyActive)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Tree(root))
                if (!onlyActive || go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            return list;
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform.children)
                    list.Add(child.gameObject);
            return list;
        }

        /// <summary>An active object's script comes to life: Awake once, then OnEnable.</summary>
        internal static void Appear(MonoBehaviour mb)
        {
            if (building)
            {
                if (!pending.Contains(mb)) pending.Add(mb);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static void Disappear(MonoBehaviour mb)
        {
            if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            coroutines.RemoveAll(c => c.owner == (object)mb);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) delayed.Add((obj, Time.time + t));
            else destroyQueue.Add(obj);
        }

        static void DestroyTree(GameObject root)
        {
            if (root.destroyed) return;
            List<GameObject> tree = Tree(root);
            foreach (MonoBehaviour mb in Behaviours(root, true)) Disappear(mb);
            foreach (MonoBehaviour mb in Behaviours(root, false))
                if (mb.awoken) Call(mb, "OnDestroy", null);
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObject.activeInHierarchy) Disappear(mb);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>An engine message (collision, trigger) to every script of the object.</summary>
        internal static void Message(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Call(mb, name, arg);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        internal static void Resume(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(co.owner, "coroutine", e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.resumeFrame = frame;
            // Any other yielded value, whether null, a nested IEnumerator or a Coroutine, waits
            // just until the next frame here, whereas Unity waits for a yielded coroutine or
            // IEnumerator to run to its end.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!coroutines.Contains(co)) coroutines.Add(co);
        }

        /// <summary>Calls a method of any visibility by name, with one argument where it takes one.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(mb, name, e.InnerException);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Like the engine's console: an error in a script is shown and the frame goes on.</summary>
        static void Report(MonoBehaviour mb, string where, Exception e)
        {
            string line = "[error] " + mb.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message;
            // An error line identical to one already shown is not printed again, whereas Unity's
            // console records each occurrence of an exception.
            if (reported.Add(line)) Console.WriteLine(line);
        }

        /// <summary>Copies a whole hierarchy; references inside it point at the copy.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (GameObject go in Tree(root))
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) Appear(mb);
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>As the engine serializes: public and [SerializeField] fields, nothing else.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            // A List or other serializable class object in a public or [SerializeField] field is
            // returned as the same reference, so the original and the clone share it, whereas
            // Unity's Instantiate gives the clone its own copy.
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
        public static float time;
        internal static float levelStart;

        public static float timeSinceLevelLoad => time - levelStart;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>The maximum is included.</summary>
        public static float Range(float min, float max) => min + (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.pendingScene = name;

        /// <summary>
        /// Only prints the address; Unity's OpenURL opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in a plain text file, one key=value a line; PLAYERPREFS_FILE names it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString();

        /// <summary>
        /// Values reach the file only when Save is called; Unity also writes PlayerPrefs to disk on
        /// its own when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value));
    }
}
