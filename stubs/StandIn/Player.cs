// The engine stand-in's frame loop (Unity's player loop): scene roots, the lifecycle messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// delayed destroys, per-frame hooks (DOTween), end-of-frame destroys. Deterministic: a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Player
    {
        /// <summary>Seconds of one frame (the game asks for 30 frames a second).</summary>
        public static float FrameTime = 1f / 30f;
        public static int FrameCount { get; private set; }
        /// <summary>Run after Update and the coroutines each frame (tweens).</summary>
        public static event Action OnFrame;
        /// <summary>Raised by <see cref="Reset"/> so that the other stand-ins drop their state (tweens, sockets).</summary>
        public static event Action OnReset;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> live = new List<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timed> timed = new List<Timed>();
        static readonly List<Object> toDestroy = new List<Object>();
        /// <summary>Async operations that finish whether or not anything waits on them.</summary>
        internal static readonly List<AsyncOperation> Pending = new List<AsyncOperation>();

        internal static IEnumerable<GameObject> Roots() => roots.Where(r => !r.destroyed).ToArray();
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        /// <summary>Forgets every object, routine and timer: a fresh player (tests start with it).</summary>
        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); live.Clear(); Pending.Clear(); routines.Clear(); timed.Clear(); toDestroy.Clear();
            OnReset?.Invoke();
            FrameCount = 0;
            Time.Reset();
            Input.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
        }

        // ---------- lifecycle ----------
        static void Call(object target, string method, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), method, args);
            if (m == null) return;
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type t, string name, object[] args)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
            return methods[(t, name)] = m;
        }

        /// <summary>A component that became part of an active object in the scene.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                live.Add(b);
                Call(b, "Awake");
            }
            if (b.enabledFlag && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene) return;
            var comps = go.GetComponentsInChildren<Behaviour>(true).Where(b => b.gameObject.activeInHierarchy == nowActive).ToArray();
            foreach (Behaviour b in comps)
            {
                if (nowActive) Wake(b);
                else if (b.enabledFlag && b.awoken)
                {
                    StopCoroutines(b as MonoBehaviour);
                    Call(b, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (on) Wake(b);
            else Call(b, "OnDisable");
        }

        internal static void QueueDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                roots.Remove(go);
                go.transform.destroyed = true;
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b)
                {
                    if (b.awoken && b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    StopCoroutines(b as MonoBehaviour);
                    if (b.awoken) Call(b, "OnDestroy");
                    live.Remove(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        /// <summary>Loading a scene: every root that is not kept by DontDestroyOnLoad goes.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject r in roots.ToArray()) if (!r.dontDestroy) DestroyNow(r);
        }

        // ---------- coroutines ----------
        sealed class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public IEnumerator first;
            public object wait;
            public float until;
            public bool endOfFrame, done;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, first = e, handle = new Coroutine() };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);   // runs to its first yield at once, as in Unity
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && e != null && r.first == e).ToArray()) Finish(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null) return;
            foreach (Routine r in routines.Where(r => r.owner == owner).ToArray()) Finish(r);
        }

        static void Finish(Routine r) { r.done = true; r.handle.done = true; routines.Remove(r); }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= r.until;
                case WaitForEndOfFrame _: return r.endOfFrame;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Step(Routine r)
        {
            while (!r.done)
            {
                IEnumerator e = r.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(r); return; }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { Finish(r); return; }
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y; r.endOfFrame = false;
                if (y is WaitForSeconds w) r.until = Time.time + w.seconds;
                return;
            }
        }

        // ---------- timers ----------
        sealed class Timed { public Action action; public float at; }

        internal static void After(float seconds, Action action) => timed.Add(new Timed { action = action, at = Time.time + seconds });

        // ---------- the frame ----------
        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            // Game time moves by exactly FrameTime each frame, however long the frame really took,
            // whereas Unity's Time.deltaTime follows the real clock; with the default step, 30
            // frames add one second to Time.time.
            Time.Advance(FrameTime);
            FrameCount++;
            Behaviour[] now = live.Where(b => b.isActiveAndEnabled).ToArray();
            foreach (Behaviour b in now) if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame, right after Start and before Update,
            // whereas Unity runs it on its own fixed step, zero or several times in one frame.
            foreach (Behaviour b in now) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
            foreach (Behaviour b in now) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (AsyncOperation op in Pending.ToArray()) { op.Poll(); if (op.isDone) Pending.Remove(op); }
            foreach (Routine r in routines.ToArray())
                if (!r.done && (r.owner == null || r.owner.isActiveAndEnabled || r.owner.gameObject.activeInHierarchy) && !(r.wait is WaitForEndOfFrame) && Ready(r)) Step(r);
            foreach (Timed t in timed.Where(t => t.at <= Time.time).OrderBy(t => t.at).ToArray())
            {
                timed.Remove(t);
                try { t.action(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
            foreach (Behaviour b in now) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            try { OnFrame?.Invoke(); } catch (Exception ex) { Debug.LogException(ex); }
            foreach (Routine r in routines.ToArray())
                if (!r.done && r.wait is WaitForEndOfFrame) { r.endOfFrame = true; Step(r); }
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        /// <summary>The player leaves the game (the end of input), as a phone game sent to the background and closed:
        /// every active MonoBehaviour gets OnApplicationFocus(false), OnApplicationPause(true), then OnApplicationQuit; a frame runs what they start.</summary>
        public static void Quit()
        {
            foreach (var (method, args) in new[] { ("OnApplicationFocus", new object[] { false }), ("OnApplicationPause", new object[] { true }), ("OnApplicationQuit", new object[0]) })
                foreach (MonoBehaviour b in live.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToArray()) Call(b, method, args);
            Frame();
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds (or the seconds run out); true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }
    }
}
