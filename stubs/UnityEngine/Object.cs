// Stand-in for the Unity engine: only what Program calls; see README.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's object identity and scene tree, run in process. Each Object gets a rising id, and ==
    /// treats a destroyed object as null. A GameObject keeps its Transform first in its component
    /// list and adds itself to EngineLoop.roots. It also sets Component.pending while each of its
    /// components is constructed. SetActive and Kill both go through Refresh, which notifies
    /// components only where activeInHierarchy actually changed. Kill then marks the whole subtree
    /// destroyed and unlinks it from its parent or from the roots. Find, GetComponentsInChildren
    /// and BroadcastMessage walk Tree, which skips inactive branches unless asked.
    /// </summary>
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // Unity's null: a destroyed object equals null; two live objects are equal only when they are the same one.
        public static bool operator ==(Object a, Object b) =>
            a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !Alive(this);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0f) => EngineLoop.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeCache = true, dying;
        bool self = true;
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Component.pending = this;
            transform = new Transform();
            Component.pending = null;
            comps.Add(transform);
            EngineLoop.roots.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy =>
            !dying && self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Refresh();
        }

        // Runs Awake/OnEnable or OnDisable where the active-in-hierarchy state of this subtree changed.
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now == activeCache) return;
            activeCache = now;
            foreach (var c in comps.ToArray())
            {
                if (c.destroyed) continue;
                if (now) { if (activeCache) EngineLoop.Wake(c); }
                else if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled) EngineLoop.Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform ch in transform) ch.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c;
            var previous = Component.pending;
            Component.pending = this;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Component.pending = previous; }
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) EngineLoop.Register(mb);
            if (activeCache) EngineLoop.Wake(c);
            return c;
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
                if (t.gameObject.GetComponent(typeof(T)) is T found) return found;
            return default;
        }

        // This object then its descendants depth-first; inactive ones (and what is below them) skipped unless asked.
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!EngineLoop.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver! ({name})");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = EngineLoop.Deliver(this, methodName, value);
            foreach (var g in Tree(false).Skip(1).ToArray()) any |= EngineLoop.Deliver(g, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"BroadcastMessage {methodName} has no receiver! ({name})");
        }

        public static GameObject Find(string name)
        {
            var roots = EngineLoop.Roots;
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var r in roots)
                {
                    if (r.name != parts[0]) continue;
                    var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
                    if (t is not null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return roots.SelectMany(r => r.Tree(false)).FirstOrDefault(g => g.name == name);
        }

        internal void Kill()
        {
            dying = true;
            Refresh();
            KillTree();
            if (transform.parent is null) EngineLoop.roots.Remove(this);
            else transform.parent.children.Remove(transform);
        }

        void KillTree()
        {
            foreach (var c in comps.ToArray()) if (c is not Transform) c.Kill();
            foreach (var ch in transform.children.ToArray()) { ch.gameObject.dying = true; ch.gameObject.KillTree(); }
            transform.destroyed = destroyed = true;
        }
    }
}
