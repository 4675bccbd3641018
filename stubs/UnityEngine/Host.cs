// Stand-in for the Unity engine: the frame loop, scene loading and the host's controls.
//
// Host API (static class UnityEngine.Host):
//   Action<string> BuildScene           called by every scene load to build that scene's objects (new GameObject ...)
//   Action<string> Log                  sink of Debug.Log, print and "error: Type.Method: message" (Console.WriteLine)
//   bool PrefabMode                     while true, new GameObjects are prefabs: out of the scene, never awoken
//   void RegisterPrefab(string path, GameObject root)  takes root and its children out of the scene;
//                                       Resources.Load(path) returns it; Instantiate awakes only the clones
//   void LoadScene(string name)         loads at once (SceneManager.LoadScene from a script waits for the frame's end)
//   void RunFrames(int n)               runs n frames of FrameSeconds (0.02 s)
//   void Wait(float seconds)            runs ceil(seconds / 0.02) frames
//   void Press(KeyCode key)             GetKeyDown true in the next frame, GetKey during it
//   void Hold(KeyCode key), void Release(KeyCode key)   GetKey (and GetKeyDown in the first frame) until released
//   void SetAxis(string name, float v)  Input.GetAxis / GetAxisRaw return v
//   int TouchCount { get; set; }        Input.touchCount
//   void Trigger(string message, GameObject a, GameObject b)   e.g. "OnTriggerEnter2D": to every behaviour of A with
//                                       B's Collider2D, and to B with A's
//   void Collide(GameObject a, GameObject b, string message = "OnCollisionEnter2D")  each gets a Collision2D of the other
//   object Call(object target, string method, params object[] args)  calls a script method (private too) as the engine
//                                       does: string args are converted to the parameter type (a Unity object: loaded from
//                                       that Resources path); an exception is logged;
//                                       Destroy and SceneManager.LoadScene inside it wait for the next frame's end
//   GameObject FindAny(string name)     a scene object by name or "A/B" path, active or not (GameObject.Find: active only)
//   object Pref(string key)             a PlayerPrefs value (int, float or string) or null
//   Dictionary<string, object> Prefs    all PlayerPrefs values, for the host to keep between launches
//   void Reset()                        destroys everything (kept objects and prefabs too), clears pending loads and
//                                       destroys, input, Time, Resources cache and PlayerPrefs
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameSeconds = 0.02f;
        public static Action<string> BuildScene;
        public static Action<string> Log = Console.WriteLine;
        public static bool PrefabMode;

        internal static readonly List<GameObject> objects = new List<GameObject>(), built = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static bool building;
        internal static string pendingScene;
        internal static Scene scene;
        static bool inFrame;
        static int scriptDepth, handles;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool Deferred => inFrame || scriptDepth > 0;
        internal static void Write(string s) => Log?.Invoke(s);

        internal static void Register(GameObject go)
        {
            if (go.prefab) return;
            objects.Add(go);
            if (building) built.Add(go);
        }

        public static void RegisterPrefab(string path, GameObject root)
        {
            root.transform.Detach();
            Walk(root, g => g.prefab = true);
            objects.RemoveAll(g => g.prefab);
            built.RemoveAll(g => g.prefab);
            prefabs[path] = root;
        }

        static void Walk(GameObject go, Action<GameObject> f)
        {
            f(go);
            foreach (var c in go.transform.children.ToArray()) Walk(c.gameObject, f);
        }

        public static GameObject FindAny(string name)
        {
            string[] p = name.Split(new[] { '/' }, 2);
            foreach (var go in objects)
                if (go.Live && go.name == p[0])
                {
                    if (p.Length == 1) return go;
                    var t = go.transform.Find(p[1]);
                    if (t != null) return t.gameObject;
                }
            return null;
        }

        public static object Pref(string key) => PlayerPrefs.values.TryGetValue(key, out var v) ? v : null;
        public static Dictionary<string, object> Prefs => PlayerPrefs.values;

        // ---- calling scripts ----
        static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
            if (m == null && argc > 0) m = Method(type, name, 0);
            return methods[(type, name, argc)] = m;
        }

        public static object Call(object target, string method, params object[] args)
        {
            args = args ?? Array.Empty<object>();
            var m = Method(target.GetType(), method, args.Length);
            if (m == null) return null;
            scriptDepth++;
            try
            {
                var ps = m.GetParameters();
                var a = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    Type pt = ps[i].ParameterType;
                    a[i] = args[i] == null || pt.IsInstanceOfType(args[i]) ? args[i]
                        : typeof(Object).IsAssignableFrom(pt) ? Resources.Load(args[i].ToString(), pt)
                        : pt.IsEnum ? Enum.Parse(pt, args[i].ToString()) : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
                }
                return m.Invoke(target, a);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Write("error: " + target.GetType().Name + "." + method + ": " + e.Message);
                return null;
            }
            finally { scriptDepth--; }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || !mb.Alive) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeObject(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Awake(mb);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.active) return;
            AwakeObject(go);
            foreach (var c in go.transform.children.ToArray()) AwakeTree(c.gameObject);
        }

        // ---- destroying and loading ----
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                go.transform.Detach();
                Walk(go, g => { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; });
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                c.destroyed = true;
                c.gameObject?.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        public static void LoadScene(string name) => DoLoad(name);

        internal static void DoLoad(string name)
        {
            pendingScene = null;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            scene = new Scene(name, ++handles);
            built.Clear();
            building = true;
            try { BuildScene?.Invoke(name); }
            finally { building = false; }
            var list = built.ToArray();
            built.Clear();
            foreach (var go in list) if (go.Live && go.activeInHierarchy) AwakeObject(go);
        }

        // ---- the frame loop ----
        static bool Runs(MonoBehaviour mb) => mb.Alive && mb.enabled && mb.gameObject.Live && mb.gameObject.activeInHierarchy;

        static List<T> All<T>()
        {
            var l = new List<T>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.comps) if (c is T t) l.Add(t);
            return l;
        }

        static void Each(string method)
        {
            foreach (var mb in All<MonoBehaviour>()) if (mb.started && Runs(mb)) Call(mb, method);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        public static void Wait(float seconds) => RunFrames((int)Math.Ceiling(seconds / FrameSeconds - 1e-3));

        static void Step()
        {
            inFrame = true;
            Input.BeginFrame();
            try
            {
                foreach (var mb in All<MonoBehaviour>())
                    if (!mb.started && Runs(mb))
                    {
                        Awake(mb);
                        mb.started = true;
                        Call(mb, "Start");
                    }
                if (Time.timeScale > 0)
                {
                    Each("FixedUpdate");
                    foreach (var rb in All<Rigidbody2D>()) if (rb.Alive && rb.gameObject.Live && rb.gameObject.activeInHierarchy) rb.Step(FrameSeconds);
                }
                Each("Update");
                foreach (var an in All<Animator>()) if (an.Alive && an.enabled && an.gameObject.Live && an.gameObject.activeInHierarchy) an.Step(Time.deltaTime);
                Each("LateUpdate");
                Time.frameCount++;
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            while (pendingDestroy.Count > 0)
            {
                var l = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in l) DestroyNow(o);
            }
            if (pendingScene != null) DoLoad(pendingScene);
        }

        // ---- input and physics events ----
        public static void Press(KeyCode key) { Input.tapQueue.Add(key); Input.downQueue.Add(key); }
        public static void Hold(KeyCode key) { if (Input.held.Add(key)) Input.downQueue.Add(key); }
        public static void Release(KeyCode key) => Input.held.Remove(key);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        public static int TouchCount { get => Input.touches; set => Input.touches = value; }

        public static void Trigger(string message, GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            Send(a, message, cb);
            Send(b, message, ca);
        }

        public static void Collide(GameObject a, GameObject b, string message = "OnCollisionEnter2D")
        {
            Collision2D ha = Hit(a), hb = Hit(b);
            Send(a, message, hb);
            Send(b, message, ha);
        }

        static Collision2D Hit(GameObject o) => new Collision2D { gameObject = o };

        static void Send(GameObject go, string method, object arg)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb && mb.Alive) Call(mb, method, arg);
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            foreach (var p in prefabs.Values) DestroyNow(p);
            objects.Clear(); built.Clear(); prefabs.Clear(); pendingDestroy.Clear();
            pendingScene = null;
            building = PrefabMode = inFrame = false;
            scriptDepth = 0;
            scene = default;
            Input.Clear();
            Time.timeScale = 1;
            Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int handle) { this.name = name; this.handle = handle; }
        public string name { get; }
        public int handle { get; }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    /// <summary>From a script (during a frame or a Host.Call) a load waits for the frame's end; from the host it is at once.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.scene;
        public static void LoadScene(string sceneName)
        {
            if (Host.Deferred) Host.pendingScene = sceneName; else Host.DoLoad(sceneName);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation { }
}
