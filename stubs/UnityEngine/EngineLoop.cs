// Stand-in for the Unity player loop: keeps the scene's objects, runs the MonoBehaviour
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke/InvokeRepeating and timers, one frame per call of Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Time moves on by a fixed 1/30 s every frame, however long the frame really took. Unity
        /// measures each frame's real duration instead. Here, WaitForSeconds(1) resumes after 30
        /// frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> s_routines = new List<Routine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<float, Action>> s_timers = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static readonly object s_lock = new object();

        public static int FrameCount { get; private set; }

        // Actions handed in from other threads, run at the start of the next frame.
        static readonly List<Action> s_posted = new List<Action>();

        public static void Post(Action a) { lock (s_lock) s_posted.Add(a); }

        // Runs one frame: timers, Start of new behaviours, Update, coroutines, Invoke, LateUpdate.
        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            List<Action> posted;
            lock (s_lock) { posted = new List<Action>(s_posted); s_posted.Clear(); }
            foreach (Action a in posted) Guard(a);

            foreach (KeyValuePair<float, Action> t in s_timers.ToArray())
            {
                if (Time.time + 1e-4f < t.Key) continue;
                s_timers.Remove(t);
                Guard(t.Value);
            }

            MonoBehaviour[] all = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!Runs(mb) || mb.m_started) continue;
                mb.m_started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in all)
                if (Runs(mb) && mb.m_started) Call(mb, "Update");
            Physics.SendTriggerMessages();

            foreach (Routine r in s_routines.ToArray())
            {
                if (r.done || r.startFrame == FrameCount) continue;
                if (r.waitRoutine != null && !r.waitRoutine.m_done) continue;
                if (Time.time + 1e-4f < r.resumeAt) continue;
                Step(r);
            }

            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (Time.time + 1e-4f < e.next || !s_invokes.Contains(e)) continue;
                if (e.repeat >= 0f) e.next += Math.Max(e.repeat, FrameTime);
                else s_invokes.Remove(e);
                if (e.target.m_destroyed) { s_invokes.Remove(e); continue; }
                CallMethod(e.target, e.method, null);
            }

            foreach (MonoBehaviour mb in all)
                if (Runs(mb) && mb.m_started) Call(mb, "LateUpdate");
            DestroyPending();
        }

        static readonly List<Object> s_pendingDestroy = new List<Object>();

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
        }

        public static void DestroyPending()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in batch) Guard(() => Object.DestroyNow(o));
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy;
        }

        // Clears every object, routine and timer (a new player).
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray()) if (go.transform.parent == null) Object.Destroy(go);
            DestroyPending();
            s_objects.Clear();
            s_behaviours.Clear();
            s_routines.Clear();
            s_invokes.Clear();
            s_timers.Clear();
            lock (s_lock) s_posted.Clear();
            Time.ResetClock();
            Input.Reset();
            Physics.ResetTriggers();
            FrameCount = 0;
        }

        public static IList<GameObject> SceneObjects() { return s_objects.ToArray(); }

        public static IEnumerable<GameObject> RootObjects()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null) yield return go;
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static void Unregister(GameObject go) { s_objects.Remove(go); }

        internal static void Delay(float seconds, Action a)
        {
            s_timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, a));
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.m_isAsset) return;
            s_behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(mb);
        }

        // Called for objects made by Instantiate: every behaviour is registered first, then woken.
        internal static void TreeCreated(GameObject root)
        {
            List<MonoBehaviour> made = new List<MonoBehaviour>();
            foreach (Transform t in root.transform.AllInTree())
                foreach (Component c in t.gameObject.m_components)
                    if (c is MonoBehaviour mb) { s_behaviours.Add(mb); made.Add(mb); }
            foreach (MonoBehaviour mb in made)
                if (!mb.m_destroyed && mb.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.m_destroyed && mb.enabled && !mb.m_onEnabled && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_onEnabled)
            {
                mb.m_onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (go.m_isAsset || go.m_destroyed) return;
            bool after = go.activeInHierarchy;
            if (before == after) return;
            foreach (Transform t in go.transform.AllInTree())
            {
                if (t != go.transform && !t.gameObject.m_activeSelf) continue;
                foreach (Component c in t.gameObject.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed) continue;
                    if (after) Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.gameObject == null || mb.gameObject.m_isAsset || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb);
            else Deactivate(mb);
        }

        internal static void Destroying(MonoBehaviour mb, bool wasActive)
        {
            if (mb.gameObject != null && !mb.gameObject.m_isAsset)
            {
                if (wasActive) Deactivate(mb);
                if (mb.m_awoken) Call(mb, "OnDestroy");
            }
            s_behaviours.Remove(mb);
            StopCoroutines(mb, null);
            CancelInvoke(mb, null);
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.GetParameters().Length > 1 || mi.IsAbstract) continue;
                    if (m == null || mi.GetParameters().Length == 0) m = mi;
                }
                if (m != null) break;
            }
            s_methods[key] = m;
            return m;
        }

        static void Call(MonoBehaviour mb, string name) { CallMethod(mb, name, null); }

        internal static object CallMethod(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            object result = null;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
            if (result is IEnumerator e2 && (name == "Start" || name == "OnEnable" || name == "Awake"))
            {
                StartCoroutine(mb, e2);
                return null;
            }
            return result;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        public static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type found = asm.GetType(name, false);
                if (found == null)
                {
                    try
                    {
                        foreach (Type x in asm.GetTypes())
                            if (x.Name == name && x.IsPublic) { found = x; break; }
                    }
                    catch (ReflectionTypeLoadException) { }
                }
                if (found != null && typeof(Component).IsAssignableFrom(found)) { t = found; break; }
                if (found != null && t == null) t = found;
            }
            s_types[name] = t;
            return t;
        }

        // ---- coroutines ----

        sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public IEnumerator root;
            public Coroutine handle;
            public Coroutine waitRoutine;
            public float resumeAt;
            public int startFrame;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            Routine r = new Routine { owner = owner, root = e, handle = new Coroutine(), startFrame = FrameCount };
            r.handle.m_routine = e;
            r.stack.Push(e);
            s_routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            r.startFrame = FrameCount;
            r.waitRoutine = null;
            r.resumeAt = 0f;
            while (!r.done)
            {
                if (r.owner.m_destroyed) { Finish(r); return; }
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); Finish(r); return; }
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { Finish(r); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is Coroutine co)
                {
                    if (co.m_done) continue;
                    r.waitRoutine = co;
                    return;
                }
                if (y is WaitForSeconds w) { r.resumeAt = Time.time + w.m_seconds; return; }
                if (y is AsyncOperation) continue;
                // Any other yielded value resumes on the next frame, after Update. That includes
                // null, numbers, WaitForEndOfFrame and WaitForFixedUpdate. In Unity,
                // WaitForEndOfFrame resumes at the end of the same frame and WaitForFixedUpdate
                // resumes after the physics step.
                return;
            }
        }

        static void Finish(Routine r)
        {
            r.done = true;
            r.handle.m_done = true;
            s_routines.Remove(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            foreach (Routine r in s_routines.ToArray())
                if (r.owner == (object)owner && r.root == e) Finish(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c)
        {
            foreach (Routine r in s_routines.ToArray())
                if (r.owner == (object)owner && r.handle == (object)c) Finish(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (r.owner != (object)owner) continue;
                // Given a name, this stops every coroutine of the owner whose iterator's type name
                // contains that name in angle brackets, whichever way it was started. Unity's
                // StopCoroutine(string) stops only coroutines that were started by name.
                if (method != null && !r.root.GetType().Name.Contains("<" + method + ">")) continue;
                Finish(r);
            }
        }

        // ---- Invoke ----

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float next;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { target = mb, method = method, next = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_invokes.RemoveAll(e => e.target == (object)mb && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_invokes.Exists(e => e.target == (object)mb && (method == null || e.method == method));
        }
    }

    /// <summary>
    /// The operation always reads as finished at full progress, and a coroutine that yields one
    /// carries on in the same step. In Unity, a coroutine waits until the operation really
    /// completes.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }
}
