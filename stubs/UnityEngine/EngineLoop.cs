// Stand-in for the Unity engine: only what Program calls; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The engine's main loop: the host (example, tests) runs frames with it.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), toStart = new List<MonoBehaviour>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        public static event Action OnReset;

        public static IList<GameObject> Roots =>
            roots.Where(g => g).OrderBy(g => g.GetInstanceID()).ToList().AsReadOnly();

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            foreach (var mb in toStart.ToArray())
            {
                if (mb.destroyed) { toStart.Remove(mb); continue; }
                if (!mb.awoken || !mb.isActiveAndEnabled) continue;
                toStart.Remove(mb);
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator e) Coroutine.Begin(mb, e, "Start");
            }
            Each("Update");
            Coroutine.StepAll();
            Each("LateUpdate");
            var due = doomed.Where(d => d.at <= Time.now + 1e-6).ToList();
            doomed.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.obj);
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            if (deltaTime <= 0) throw new ArgumentOutOfRangeException(nameof(deltaTime));
            double end = Time.now + seconds;
            while (Time.now + 1e-6 < end) RunFrame(deltaTime);
        }

        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); toStart.Clear(); doomed.Clear(); Coroutine.all.Clear();
            Time.now = 0; Time.frameCount = 0; Time.deltaTime = 1f / 30f;
            OnReset?.Invoke();
        }

        static void Each(string method)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, method);
        }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); toStart.Add(mb); }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is not null && !obj.destroyed) doomed.Add((obj, Time.now + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go) go.Kill();
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed: destroy the GameObject.");
            else if (obj is Component c) c.Kill();
            else obj.destroyed = true;
        }

        // Awake (once) then OnEnable, for a component on an object that is active in hierarchy.
        internal static void Wake(Component c)
        {
            if (c is not MonoBehaviour mb) { c.awoken = true; return; }
            if (!mb.awoken) { Call(mb, "Awake"); mb.awoken = true; }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeCache) Call(mb, "OnEnable");
        }

        // A lifecycle message (no parameters) on a script, found by name in its class or a base class.
        internal static object Call(Component c, string method)
        {
            if (c is not MonoBehaviour) return null;
            var m = Methods(c.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(c, m, null);
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters));
            return methods[(type, name)] = list.ToArray();
        }

        // The method SendMessage calls: one that takes the value when there is one, else one that takes nothing.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            MethodInfo fallback = null;
            foreach (var m in Methods(type, name))
            {
                var ps = m.GetParameters();
                bool fits = ps.Length == 0 ? value == null : value != null && ps[0].ParameterType.IsInstanceOfType(value);
                if (fits) return m;
                if (ps.Length == 0 || value == null) fallback ??= m;
            }
            return fallback;
        }

        internal static object Invoke(object target, MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            if (go is null) return false;
            bool any = false;
            foreach (var c in go.comps.ToArray())
            {
                if (c is not MonoBehaviour || c.destroyed) continue;
                var m = FindMethod(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                Invoke(c, m, value);
            }
            return any;
        }
    }

    public static class Time
    {
        internal static double now;
        /// <summary>
        /// Set by each RunFrame from its argument (one thirtieth of a second by default) rather
        /// than measured between frames as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 30f;
        public static float time => (float)now;
        public static int frameCount { get; internal set; }
        // Frames here are not paced by a clock: real time is the engine's time.
        public static float realtimeSinceStartup => (float)now;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        int frame;
        double until;
        Coroutine waitFor, nested;

        Coroutine() { }

        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner?.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method, frame = Time.frameCount };
            all.Add(c);
            c.Step();
            return c;
        }

        void Step()
        {
            frame = Time.frameCount;
            waitFor = nested = null;
            until = 0;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || done) { done = true; return; }
            switch (routine.Current)
            {
                case WaitForSeconds w: until = Time.now + w.seconds; break;
                case Coroutine c: waitFor = c; break;
                case IEnumerator e: waitFor = nested = Begin(owner, e, null); break;
            }
        }

        // Each coroutine resumes at most once a frame; one that waited on another resumes in the frame that one ends.
        internal static void StepAll()
        {
            for (bool stepped = true; stepped;)
            {
                stepped = false;
                foreach (var c in all.ToArray())
                {
                    if (c.done) continue;
                    if (!c.owner) { c.done = true; continue; }
                    if (c.frame == Time.frameCount || c.until > Time.now + 1e-6 || (c.waitFor != null && !c.waitFor.done)) continue;
                    c.Step();
                    stepped = true;
                }
            }
            all.RemoveAll(c => c.done);
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in all.ToArray())
                if (!c.done && which(c))
                    for (var x = c; x != null && !x.done; x = x.nested) x.done = true;
        }
    }
}
