// Stand-in for the Unity engine (not the real engine): the frame loop the host drives (Engine), Time, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The stand-in's host API (not Unity's): the host or a test runs frames with it.
    public static class Engine
    {
        public const float DeltaTime = 1f / 30f;
        public static readonly List<string> Log = new List<string>();
        public static bool EchoLog;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<System.Threading.Tasks.Task> fetches = new List<System.Threading.Tasks.Task>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static double time, unscaledTime;
        internal static int frameCount;
        internal static float timeScale = 1f;

        public static IReadOnlyList<GameObject> Roots => roots.Where(r => !r.destroyed).ToArray();

        public static void Frame()
        {
            frameCount++;
            time += DeltaTime * timeScale;
            unscaledTime += DeltaTime;
            // Fetches started before this frame are over by now, so runs repeat frame for frame.
            foreach (var f in fetches) f.Wait(TimeSpan.FromSeconds(60));
            fetches.Clear();
            for (int i = 0; i < behaviours.Count; i++) StartIfNew(behaviours[i]);
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.isActiveAndEnabled) continue;
                StartIfNew(b);
                if (b.isActiveAndEnabled) Message(b, "Update");
            }
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready()) Coroutine.Step(co);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.cancelled || inv.at > time + 1e-6) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else inv.cancelled = true;
                if (inv.owner.destroyed) { inv.cancelled = true; continue; }
                if (!Message(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.started && b.isActiveAndEnabled) Message(b, "LateUpdate");
            }
            foreach (var co in coroutines.Where(c => c.WaitsForEndOfFrame).ToArray())
                if (!co.done) Coroutine.Step(co);
            while (true)
            {
                int due = destroyQueue.FindIndex(d => d.at <= time + 1e-6);
                if (due < 0) break;
                var obj = destroyQueue[due].obj;
                destroyQueue.RemoveAt(due);
                DestroyNow(obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(i => i.cancelled);
        }

        static void StartIfNew(MonoBehaviour b)
        {
            if (b.started || !b.isActiveAndEnabled) return;
            b.started = true;
            Message(b, "Start");
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static bool RunUntil(Func<bool> cond, int maxFrames)
        {
            for (int i = 0; ; i++)
            {
                if (cond()) return true;
                if (i >= maxFrames) return false;
                Frame();
            }
        }

        // Destroys everything and starts time again (for tests); PlayerPrefs are read again on next use,
        // Resources.Load makes fresh placeholders.
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); fetches.Clear();
            time = unscaledTime = 0; frameCount = 0; timeScale = 1f;
            PlayerPrefs.Forget();
            Random.Restart();
            Resources.Forget();
            Log.Clear();
        }

        // Leaves the scene: every root not marked with DontDestroyOnLoad goes.
        public static void ClearScene()
        {
            foreach (var r in roots.ToArray()) if (!r.keepOnLoad) DestroyNow(r);
        }

        internal static void QueueDestroy(Object obj, double at) => destroyQueue.Add((obj, at));

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var all = go.Subtree().ToList();
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is Behaviour b && !b.destroyed) { b.Sleep(); if (b.awoken) Message(b, "OnDestroy"); }
                foreach (var g in all)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                var p = go.transform.parent;
                if (!(p is null)) p.children.Remove(go.transform); else roots.Remove(go);
            }
            else if (o is Transform t)
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (o is Component c)
            {
                if (c is Behaviour b) { b.Sleep(); if (b.awoken) Message(b, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now && !was) Activate(go);
            else if (!now && was) Deactivate(go);
        }
        // Awake (first time) and OnEnable, parents before children.
        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && !b.destroyed && go.activeInHierarchy) b.Wake();
            foreach (var ch in go.transform.children.ToArray())
                if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Sleep();
            foreach (var ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        // Messages: a method of that name on the runtime type (any access level, inherited); IEnumerator ones run as coroutines.
        static readonly Dictionary<(Type, string, bool), MethodInfo> messageCache = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo FindMessage(Type type, string name, bool withArg)
        {
            if (messageCache.TryGetValue((type, name, withArg), out var m)) return m;
            MethodInfo best = null;
            for (var t = type; t != null && best == null; t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).ToList();
                best = found.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
            }
            return messageCache[(type, name, withArg)] = best;
        }
        internal static bool Message(Behaviour target, string name) => Message(target, name, null, false);
        internal static bool Message(Behaviour target, string name, object arg, bool withArg)
        {
            var m = FindMessage(target.GetType(), name, withArg && arg != null);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                args = new[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
            }
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return true;
        }

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float repeat;
            internal bool cancelled;
        }
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { owner = owner, method = method, at = time + delay, repeat = repeat });

        internal static void Write(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.Error.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Always 1/30 s times timeScale, so frames pass at a fixed rate. Unity measures the real
        /// time the last frame took.
        /// </summary>
        public static float deltaTime => Engine.DeltaTime * Engine.timeScale;
        public static float unscaledTime => (float)Engine.unscaledTime;
        public static float unscaledDeltaTime => Engine.DeltaTime;
        /// <summary>
        /// Counts the same frame-driven unscaled time as unscaledTime, not wall-clock time as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static int frameCount => Engine.frameCount;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
        /// <summary>
        /// Only stored: no FixedUpdate message is ever sent, so changing it has no effect here.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(Str(message));
        /// <summary>
        /// The context object is dropped, so the line is logged as without it. In the Unity editor,
        /// the context marks the object the message belongs to.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Write("Warning: " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Write("Error: " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Engine.Write("Exception: " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        static string Str(object o) => o == null ? "Null" : o.ToString();
    }
}
