// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's object lifetime, hierarchy and components in memory. A destroyed Object
    /// compares equal to null. Each GameObject owns a component list, and its transform links it to
    /// a parent and children. Instantiate clones a hierarchy through Cloner, which copies the
    /// fields declared below Component and remaps references into the copy. Destroying, awaking and
    /// scene registration go through Host.
    /// </summary>
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        internal virtual bool Alive => !destroyed;
        static bool Dead(Object o) => o is null || !o.Alive;

        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);

        /// <summary>At the end of the frame when called from a script, at once when called by the host outside a frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (Host.Deferred) Host.pendingDestroy.Add(obj); else Host.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, prefab, keep;
        internal List<Component> comps = new List<Component>();
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        /// <summary>Goes into the current scene (or is a prefab while Host.PrefabMode is on).</summary>
        public GameObject(string name)
        {
            this.name = name;
            prefab = Host.PrefabMode;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }

        internal void Attach(Component c) { c.gameObject = this; comps.Add(c); }
        internal bool Live => Alive && !prefab;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>First activation at runtime calls Awake on the behaviours not yet awoken.</summary>
        public void SetActive(bool value)
        {
            active = value;
            // Only Awake is called on activation here; unlike Unity, this code sends no OnEnable
            // when an object turns on and no OnDisable when it turns off.
            if (value && !prefab && !Host.building && activeInHierarchy) Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>A Transform type (RectTransform) replaces the object's transform.</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform.GetType() == type) return transform;
                var t = (Transform)Activator.CreateInstance(type, true);
                transform.MoveTo(t);
                return t;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Unity calls Awake and then OnEnable at once on a behaviour added to an active
            // object; this stub calls only Awake.
            if (c is MonoBehaviour mb && !prefab && !Host.building && activeInHierarchy) Host.Awake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in comps) if (c is T t) l.Add(t);
            return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive, true);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default;
        }
        static void Collect<T>(GameObject go, List<T> l, bool all, bool self)
        {
            if (!self && !all && !go.active) return;
            foreach (var c in go.comps) if (c is T t) l.Add(t);
            foreach (var ch in go.transform.children) Collect(ch.gameObject, l, all, false);
        }

        static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (var go in Host.objects.ToArray()) if (go.Live && go.activeInHierarchy) yield return go;
        }
        /// <summary>An active scene object by name, or by a path "A/B/C" from an object named A.</summary>
        public static GameObject Find(string name)
        {
            // A leading slash is just trimmed, so "/A" finds an active object named A at any
            // depth, whereas in Unity it limits the search to root objects.
            string first = name.TrimStart('/'), rest = null;
            int i = first.IndexOf('/');
            if (i >= 0) { rest = first.Substring(i + 1); first = first.Substring(0, i); }
            foreach (var go in ActiveObjects())
            {
                if (go.name != first) continue;
                if (rest == null) return go;
                var t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that was never defined gives null here, unlike Unity, which throws for an
            // undefined tag.
            foreach (var go in ActiveObjects()) if (go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => !destroyed && gameObject != null && !gameObject.destroyed;
        internal virtual void Cloned() { }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it sends no OnEnable or OnDisable as
        /// Unity's property does; the frame loop only skips disabled behaviours.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Translation only: position = parent's position + localPosition; rotation and scale are per object.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Quaternion rot = Quaternion.identity;
        Transform par;
        internal List<Transform> children = new List<Transform>();

        /// <summary>Setting normalises the quaternion (a zero one becomes identity).</summary>
        public Quaternion rotation { get => rot; set => rot = value.Normalized(); }
        public Vector3 eulerAngles { get => rot.eulerAngles; set => rot = Quaternion.Euler(value); }
        public Vector3 up => rot * Vector3.up;
        public Vector3 position
        {
            // World position adds only the parent's position; Unity also applies the parent's
            // rotation and scale, so children of rotated or scaled parents end up elsewhere there.
            get => par == null ? localPosition : par.position + localPosition;
            set => localPosition = par == null ? value : value - par.position;
        }
        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root => par == null ? this : par.root;

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void Rotate(float x, float y, float z) => rotation = rot * Quaternion.Euler(x, y, z);

        /// <summary>A child by name, or a path "B/C" below this transform.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal void CopyLocal(Transform from)
        {
            localPosition = from.localPosition; localScale = from.localScale; rot = from.rot;
        }

        // Hands this transform's place (parent, children, slot in the object) to t.
        internal void MoveTo(Transform t)
        {
            t.CopyLocal(this);
            t.gameObject = gameObject;
            gameObject.comps[gameObject.comps.IndexOf(this)] = t;
            gameObject.transform = t;
            if (par != null) { par.children[par.children.IndexOf(this)] = t; t.par = par; }
            foreach (var c in children) c.par = t;
            t.children = children;
            children = new List<Transform>();
            par = null;
            destroyed = true;
        }

        internal void Detach() { par?.children.Remove(this); par = null; }
    }

    /// <summary>
    /// Adds no members, unlike Unity's RectTransform with its anchors, pivot and size.
    /// </summary>
    public class RectTransform : Transform { }

    // Instantiate: clones a hierarchy, copies component fields and remaps references into it.
    static class Cloner
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var l)) return l;
            l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    l.Add(f);
            return fieldCache[type] = l;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject root = Make(src, map, made);
            root.name = src.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            else root.transform.localPosition = src.transform.position;
            if (pos.HasValue) root.transform.position = pos.Value;
            if (rot.HasValue) root.transform.rotation = rot.Value;

            foreach (var pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component from)) continue;
                var to = (Component)pair.Value;
                foreach (var f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                if (to is MonoBehaviour mb) mb.awoken = mb.started = false;
                to.Cloned();
            }
            foreach (var go in made) Host.Register(go);
            if (!Host.building)
                foreach (var go in made) if (go.activeInHierarchy) Host.AwakeObject(go);
            return map[original];
        }

        static GameObject Make(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var go = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            go.comps = new List<Component>();
            go.name = src.name; go.tag = src.tag; go.active = src.active;
            map[src] = go;
            made.Add(go);
            foreach (var c in src.comps)
            {
                var nc = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
                if (nc is Transform nt) { nt.children = new List<Transform>(); nt.CopyLocal((Transform)c); go.transform = nt; }
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var ch in src.transform.children)
                Make(ch.gameObject, map, made).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : v;
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }
    }
}
