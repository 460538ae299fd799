// Engine stand-in (Unity): the player loop that the host drives one frame at a time. It keeps the live objects,
// sends the life-cycle messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy),
// runs coroutines, Invoke and delayed Destroy, integrates Rigidbody2D velocities and loads scenes through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Length of one frame in seconds (unscaled).</summary>
        public static float frameTime = 0.02f;
        /// <summary>Builds what the scene with this build index holds (set by the host).</summary>
        public static Action<int> SceneBuilder;
        /// <summary>Scene names by build index (set by the host).</summary>
        public static Dictionary<int, string> SceneNames = new Dictionary<int, string>();
        /// <summary>Errors logged by the game (exceptions and Debug.LogError), newest last.</summary>
        public static List<string> Errors = new List<string>();
        public static bool quitRequested;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static (int index, AsyncOperation op)? pendingScene;
        static float fixedAccumulator;
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        /// <summary>Called once per frame after the Updates, with scaled and unscaled delta (DOTween's update).</summary>
        internal static Action<float, float> tweenTick;

        static readonly System.Collections.Concurrent.ConcurrentQueue<Action> posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
        /// <summary>Runs the action on the game's loop in the next frame (for answers that come from other threads).</summary>
        public static void Post(Action a) => posted.Enqueue(a);

        class InvokeEntry { public MonoBehaviour mb; public string method; public float due; }

        internal sealed class Messages
        {
            public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationQuit;
        }
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();

        internal static MethodInfo FindMethod(Type t, string name, int maxParams = 1)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= maxParams && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }
        static Messages MessagesOf(MonoBehaviour mb)
        {
            var t = mb.GetType();
            if (!messageCache.TryGetValue(t, out var m))
            {
                MethodInfo F(string n) => FindMethod(t, n, 0);
                m = new Messages { Awake = F("Awake"), Start = F("Start"), Update = F("Update"), FixedUpdate = F("FixedUpdate"), LateUpdate = F("LateUpdate"), OnEnable = F("OnEnable"), OnDisable = F("OnDisable"), OnDestroy = F("OnDestroy"), OnApplicationQuit = F("OnApplicationQuit") };
                messageCache[t] = m;
            }
            return m;
        }

        static object Call(object target, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }
        internal static void LogException(Exception e)
        {
            Errors.Add(e.GetType().Name + ": " + e.Message);
            Debug.WriteError(e.ToString());
        }
        /// <summary>Runs the action, logging an exception as Unity does instead of stopping.</summary>
        public static void Safe(Action a)
        {
            try { a(); } catch (Exception e) { LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        // ---- object registry and life cycle ----
        internal static IEnumerable<GameObject> Roots() => roots.Where(r => !r.destroyed).ToList();
        internal static void RegisterRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
        internal static void UnregisterRoot(GameObject g) => roots.Remove(g);

        /// <summary>A component added at run time: registered, and awake at once when its object is active.</summary>
        internal static void OnComponentAdded(Component c)
        {
            Register(c);
            if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, mb.messages.Awake); }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Call(mb, mb.messages.OnEnable); }
        }
        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, mb.messages.OnDisable); }
        }
        internal static void SetEnabled(MonoBehaviour mb, bool value)
        {
            if (value) Activate(mb); else Deactivate(mb);
        }

        /// <summary>Brings a freshly built (asset-mode) tree into the running scene: Awake and OnEnable for what is active.</summary>
        public static void Awaken(GameObject root)
        {
            var all = root.transform.Walk().Select(t => t.gameObject).ToList();
            foreach (var g in all)
            {
                g.isAsset = false;
                foreach (var c in g.components) { c.isAsset = false; if (c != g.transform) Register(c); }
            }
            if (root.transform.parent == null) RegisterRoot(root);
            RefreshActivation(root);
        }
        static void Register(Component c)
        {
            if (c is Rigidbody2D rb) bodies.Add(rb);
            if (c is Collider2D col) colliders.Add(col);
            if (c is MonoBehaviour mb) { mb.messages = MessagesOf(mb); behaviours.Add(mb); }
        }

        internal static void RefreshActivation(GameObject top)
        {
            foreach (var t in top.transform.Walk().ToList())
            {
                var g = t.gameObject;
                if (g.destroyed || g.isAsset) continue;
                bool now = g.activeInHierarchy;
                if (now == g.wasActive) continue;
                g.wasActive = now;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (now) Activate(mb);
                    else { Deactivate(mb); StopCoroutines(mb, c => true); }
                }
            }
        }

        internal static void SendMessage(GameObject g, string method, object arg)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                var m = FindMethod(mb.GetType(), method);
                if (m != null) Call(mb, m, arg);
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (obj.isAsset) { obj.destroyed = true; return; }
            pendingDestroy.Add((obj, t <= 0 ? -1 : Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                var wasActive = g.activeInHierarchy;
                var tree = g.transform.Walk().ToList();
                foreach (var t in tree)
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (wasActive && t.gameObject.activeInHierarchy) Deactivate(mb);
                        if (mb.awoken) Call(mb, mb.messages.OnDestroy);
                    }
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                roots.Remove(g);
                foreach (var t in tree)
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) Forget(c);
                }
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { if (c.gameObject.activeInHierarchy) Deactivate(mb); if (mb.awoken) Call(mb, mb.messages.OnDestroy); }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.mb == mb); }
            if (c is Rigidbody2D rb) bodies.Remove(rb);
            if (c is Collider2D col) colliders.Remove(col);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && match(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }
        static void Advance(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); Finish(co); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); if (co.stack.Count == 0) { Finish(co); return; } continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y; co.waitFrame = Time.frameCount;
                switch (y)
                {
                    case WaitForSeconds w: co.wakeTime = Time.time + w.seconds; break;
                    case WaitForSecondsRealtime r: co.wakeTime = Time.realtimeSinceStartup + r.waitTime; break;
                }
                return;
            }
        }
        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var y = co.wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.waitFrame) return false;
            switch (y)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.wakeTime - 1e-5f;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= co.wakeTime - 1e-5f;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed) continue;
                bool ready;
                try { ready = Ready(co, endOfFrame); } catch (Exception e) { LogException(e); Finish(co); continue; }
                if (ready) Advance(co);
            }
        }

        // ---- Invoke ----
        internal static void Invoke(MonoBehaviour mb, string method, float time) =>
            invokes.Add(new InvokeEntry { mb = mb, method = method, due = Time.time + time });
        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => Time.time >= i.due - 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Call(inv.mb, FindMethod(inv.mb.GetType(), inv.method, 0));
            }
        }

        // ---- scenes ----
        internal static AsyncOperation RequestScene(int index)
        {
            var op = new AsyncOperation();
            pendingScene = (index, op);
            return op;
        }
        static void LoadPendingScene()
        {
            var (index, op) = pendingScene.Value;
            pendingScene = null;
            foreach (var r in Roots().Where(r => !r.dontDestroy).ToList()) DestroyNow(r);
            SceneManagement.SceneManager.SetLoaded(index);
            SceneBuilder?.Invoke(index);
            op.isDone = true;
            SceneManagement.SceneManager.RaiseLoaded(index);
        }
        /// <summary>Loads a scene at once (the host's start).</summary>
        public static void LoadScene(int index) { RequestScene(index); LoadPendingScene(); }

        // ---- the frame ----
        /// <summary>Advances the game by one frame.</summary>
        public static void Step()
        {
            Time.Advance(frameTime);
            if (pendingScene != null) LoadPendingScene();

            foreach (var mb in behaviours.ToList())
            {
                if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                var r = Call(mb, mb.messages.Start);
                if (r is IEnumerator e) StartCoroutine(mb, e, null);
            }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (var mb in behaviours.ToList())
                    if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && mb.messages.FixedUpdate != null) Call(mb, mb.messages.FixedUpdate);
                foreach (var rb in bodies.ToList()) if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.Integrate(Time.fixedDeltaTime);
            }

            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && mb.messages.Update != null) Call(mb, mb.messages.Update);
            RunInvokes();
            while (posted.TryDequeue(out var act)) Safe(act);
            RunCoroutines(false);
            Safe(() => tweenTick?.Invoke(Time.deltaTime, Time.unscaledDeltaTime));
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && mb.messages.LateUpdate != null) Call(mb, mb.messages.LateUpdate);
            RunCoroutines(true);

            foreach (var d in pendingDestroy.Where(d => d.time < 0 || Time.time >= d.time - 1e-5f).ToList())
            {
                pendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
            keysDown.Clear();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < n && !quitRequested; i++) Step();
        }

        /// <summary>Sends OnApplicationQuit to every live script, as the player does when it closes.</summary>
        public static void Quit()
        {
            foreach (var mb in behaviours.ToList()) if (!mb.destroyed && mb.messages.OnApplicationQuit != null) Call(mb, mb.messages.OnApplicationQuit);
            quitRequested = true;
        }

        /// <summary>Drops every object and timer: a fresh start (used between tests).</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            bodies.Clear(); colliders.Clear(); keysDown.Clear(); Errors.Clear();
            pendingScene = null; fixedAccumulator = 0; quitRequested = false;
            Time.Reset();
            SceneManagement.SceneManager.ClearHandlers();
            SceneManagement.SceneManager.SetLoaded(-1);
            resetHooks?.Invoke();
        }
        internal static Action resetHooks;

        /// <summary>Every live script of type T.</summary>
        public static IEnumerable<T> FindAll<T>() => behaviours.Where(b => !b.destroyed).OfType<T>().ToList();
        /// <summary>Every live object, roots first, in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllObjects() => Roots().SelectMany(r => r.transform.Walk().Select(t => t.gameObject)).ToList();
    }

    public class YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime; float until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { if (until < 0) until = Time.realtimeSinceStartup + waitTime; return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; }
        public override bool keepWaiting => !p();
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine; internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait; internal int waitFrame; internal float wakeTime; internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            time += deltaTime; unscaledTime += dt; realtimeSinceStartup += dt;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Escape, Space, Return, Backspace }
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
        /// <summary>The pointer's screen position (set by the host's pointer commands).</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>Host side: the key is pressed down in the next frame.</summary>
        public static void PressKey(KeyCode key) => EngineHost.keysDown.Add(key);
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, Android, IPhonePlayer, OSXPlayer, LinuxPlayer }
    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>The save folder: $GAME_DATA_PATH, else a folder in the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TheLastGuard");
                System.IO.Directory.CreateDirectory(p);
                return p;
            }
        }
        public static void Quit() => EngineHost.Quit();
    }

    public static class SystemInfo
    {
        /// <summary>A stable id for this machine, kept in the save folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var f = System.IO.Path.Combine(Application.persistentDataPath, "device-id");
                if (!System.IO.File.Exists(f)) System.IO.File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return System.IO.File.ReadAllText(f).Trim();
            }
        }
    }

    public static class Screen
    {
        public static int width => 1334;
        public static int height => 750;
    }

    public static class Debug
    {
        /// <summary>When false, Debug.Log lines are dropped (errors are still kept and printed).</summary>
        public static bool logToConsole = true;
        public static void Log(object message) { if (logToConsole) Console.WriteLine(message); }
        public static void LogError(object message) { EngineHost.Errors.Add(message?.ToString()); WriteError("Error: " + message); }
        public static void LogException(Exception e) => EngineHost.LogException(e);
        internal static void WriteError(string s) { if (logToConsole) Console.Error.WriteLine(s); }
    }
}
