// Stand-in for the Unity engine: only what Program calls; see README.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal static GameObject pending;
        internal bool awoken;

        public Component() { gameObject = pending; }

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name
        {
            get => gameObject is null ? base.name : gameObject.name;
            set { if (gameObject is null) base.name = value; else gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.BroadcastMessage(methodName, value, options);

        internal void Kill()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb)
            {
                if (awoken && mb.enabled && gameObject.activeCache) EngineLoop.Call(mb, "OnDisable");
                mb.StopAllCoroutines();
                if (awoken) EngineLoop.Call(mb, "OnDestroy");
                EngineLoop.behaviours.Remove(mb);
                EngineLoop.toStart.Remove(mb);
            }
            gameObject?.comps.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && !destroyed && gameObject is not null && gameObject.activeCache)
                    EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && gameObject is not null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Begin(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started: no such method on {GetType().Name}"); return null; }
            return Coroutine.Begin(this, EngineLoop.Invoke(this, m, value) as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) => Coroutine.Stop(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => ReferenceEquals(c.owner, this) && c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(c => c == routine);
        public void StopAllCoroutines() => Coroutine.Stop(c => ReferenceEquals(c.owner, this));
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        /// <summary>
        /// Scale and position combine only parents' scales and positions: rotations, including
        /// localEulerAngles, are never applied, unlike Unity, where a parent's rotation turns its
        /// children's offsets.
        /// </summary>
        public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public Vector3 position
        {
            get => up is null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
            set => localPosition = up is null ? value : Div(value - up.position, up.lossyScale);
        }
        static Vector3 Div(Vector3 a, Vector3 b) =>
            new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);

        public Transform parent { get => up; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p is not null && p.destroyed) p = null;
            if (ReferenceEquals(p, up) || destroyed) return;
            if (p is not null && p.IsChildOf(this)) { Debug.LogError($"Can't make {p.name} the parent of its own ancestor {name}"); return; }
            Vector3 pos = position, scale = lossyScale;
            if (up is null) EngineLoop.roots.Remove(gameObject); else up.children.Remove(this);
            up = p;
            if (p is null) EngineLoop.roots.Add(gameObject); else p.children.Add(this);
            // Only world position and scale are kept here; Unity also keeps the world rotation.
            if (worldPositionStays)
            {
                position = pos;
                localScale = p is null ? scale : Div(scale, p.lossyScale);
            }
            gameObject.Refresh();
        }

        public Transform root { get { var t = this; while (t.up is not null) t = t.up; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => Find(name);
        public Transform Find(string name)
        {
            var parts = name.Split('/', 2);
            foreach (var c in children)
            {
                if (c.name != parts[0]) continue;
                var found = parts.Length == 1 ? c : c.Find(parts[1]);
                if (found is not null) return found;
            }
            return null;
        }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
        public int GetSiblingIndex() => up is null ? EngineLoop.roots.IndexOf(gameObject) : up.children.IndexOf(this);
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t is not null; t = t.up) if (ReferenceEquals(t, p)) return true;
            return false;
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
