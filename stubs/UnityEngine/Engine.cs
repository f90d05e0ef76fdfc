// Stand-in for the Unity engine's player loop (no Unity counterpart as a type): the host drives frames through
// Engine.RunFrame; Engine calls the MonoBehaviour messages (Awake, OnEnable, Start, Update, ...) by name via
// reflection, runs coroutines and Invoke timers, and destroys objects at the end of the frame, as Unity does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Set by Application.Quit after OnApplicationQuit ran on every behaviour.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Raised once per frame after Update and coroutines, before LateUpdate (LeanTween hooks in here).</summary>
        public static event Action FrameUpdate;
        /// <summary>Raised by Reset after every object is gone (LeanTween drops its tweens here).</summary>
        public static event Action Resetting;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Action> pendingOps = new List<Action>();
        static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrameClock = -1;
        static int suspended;

        internal class InvokeEntry
        {
            public MonoBehaviour owner; public string method; public float due, repeat; public bool cancelled;
        }

        /// <summary>One frame in real time (deltaTime = wall-clock time since the previous RunFrame, at most 1/3 s).</summary>
        public static void RunFrame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = lastFrameClock < 0 ? 0.02f : (float)Math.Min(now - lastFrameClock, 1.0 / 3.0);
            lastFrameClock = now;
            RunFrame(dt);
        }

        /// <summary>One frame with the given time step.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.unscaledTime += deltaTime;
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();

            var ops = pendingOps.ToArray();
            pendingOps.Clear();
            foreach (var op in ops) op();

            foreach (var b in behaviours.ToArray())
                if (!b.m_Destroyed && !b.started && b.enabledCalled) { b.started = true; Send(b, "Start"); }
            // FixedUpdate is sent exactly once per frame here, right after Start; Unity sends it
            // zero or more times per frame on its own fixed time step.
            CallAll("FixedUpdate");
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            FrameUpdate?.Invoke();
            CallAll("LateUpdate");
            ProcessDestroyQueue();
            behaviours.RemoveAll(b => b.m_Destroyed);
            keys = new HashSet<KeyCode>();
        }

        /// <summary>The key counts as pressed (GetKeyDown and GetKey true) during the next frame.</summary>
        public static void PressKey(KeyCode key) => nextKeys.Add(key);

        /// <summary>Destroys every object, stops coroutines, invokes and tweens, resets Time, input and the quit flag; keeps registered scenes.</summary>
        public static void Reset()
        {
            foreach (var s in SceneManager.AllScenes()) foreach (var go in s.roots.ToArray()) DestroyNow(go);
            ProcessDestroyQueue();
            SceneManager.Clear();
            behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingOps.Clear();
            nextKeys.Clear(); keys.Clear();
            suspended = 0;
            Time.frameCount = 0; Time.time = Time.deltaTime = Time.unscaledTime = 0;
            lastFrameClock = -1;
            QuitRequested = false;
            Resetting?.Invoke();
        }

        static void CallAll(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.m_Destroyed && b.started && b.enabledCalled) Send(b, message);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var m)) return m;
            for (var type = t; m == null && type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                m = type.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
            return methodCache[(t, name)] = m;
        }

        /// <summary>Calls a parameterless method by name as Unity sends messages; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, null) is System.Collections.IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        // ---- activation ----
        internal static void Suspend() => suspended++;

        /// <summary>Ends a scene build or Instantiate: runs Awake/OnEnable on what became active (root null: everything).</summary>
        internal static void Resume(GameObject root)
        {
            if (--suspended > 0) return;
            if (root is object) RefreshTree(root);
            else foreach (var s in SceneManager.AllScenes()) foreach (var go in s.roots.ToArray()) RefreshTree(go);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (suspended > 0 || go.m_Destroyed) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b) Refresh(b);
            var t = go.transform;
            for (int i = 0; i < t.children.Count; i++) RefreshTree(t.children[i].gameObject);
        }

        internal static void Refresh(MonoBehaviour b)
        {
            if (suspended > 0 || b.m_Destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); if (b.m_Destroyed) return; active = b.gameObject.activeInHierarchy; }
            bool want = active && b.m_Enabled;
            if (want && !b.enabledCalled) { b.enabledCalled = true; Send(b, "OnEnable"); }
            else if (!want && b.enabledCalled) { b.enabledCalled = false; Send(b, "OnDisable"); }
            if (!active) b.StopAllCoroutines();
        }

        // ---- destruction ----
        internal static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.m_Destroyed) return;
            if (o is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b) DestroyCallbacks(b);
                go.transform.Detach();
                foreach (var g in all)
                {
                    g.m_Destroyed = true;
                    foreach (var c in g.components) Kill(c);
                }
            }
            else if (o is Transform) Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) DestroyCallbacks(b);
                c.gameObject.components.Remove(c);
                Kill(c);
            }
            else o.m_Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var t in go.transform.children) Collect(t.gameObject, all);
        }

        static void DestroyCallbacks(MonoBehaviour b)
        {
            if (b.m_Destroyed) return;
            if (b.enabledCalled) { b.enabledCalled = false; Send(b, "OnDisable"); }
            if (b.awoken) { b.awoken = false; Send(b, "OnDestroy"); }
        }

        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour b) { b.StopAllCoroutines(); b.CancelInvoke(); }
        }

        // ---- coroutines and invokes ----
        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
                if (!c.finished && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.finished);
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.m_Destroyed || Time.time < e.due) continue;
                if (e.repeat > 0) e.due += e.repeat; else e.cancelled = true;
                var m = FindMethod(e.owner.GetType(), e.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); e.cancelled = true; continue; }
                try { m.Invoke(e.owner, null); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            }
            invokes.RemoveAll(e => e.cancelled || e.owner.m_Destroyed);
        }
    }

    /// <summary>
    /// frameCount and unscaledTime are internal fields here, so game code cannot read them, whereas
    /// Unity exposes both as public read-only properties; with no timeScale, time and unscaledTime
    /// always advance by the same deltaTime.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        internal static float unscaledTime;
        internal static int frameCount;
    }

    public static class Input
    {
        /// <summary>
        /// GetKey is true only during the one frame after PressKey, exactly like GetKeyDown; in
        /// Unity GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// The name is parsed as a KeyCode member name, ignoring case, with only "enter" mapped
        /// specially; Unity key names that differ from member names, such as "up" or "left shift",
        /// make Enum.Parse throw here.
        /// </summary>
        public static bool GetKeyDown(string name) => GetKeyDown(name == "enter" ? KeyCode.KeypadEnter : (KeyCode)Enum.Parse(typeof(KeyCode), name, true));
    }

    /// <summary>
    /// Only a subset of Unity's KeyCode members, with the same numeric values as in Unity.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    }
}
