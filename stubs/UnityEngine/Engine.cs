// Stand-in for the Unity engine's player loop: scenes, lifecycle messages, coroutines and frames.
// The host (example/ or a test) registers scene builders, loads the first scene and advances frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step adds exactly this much game time, however much real time passes, while
        /// Unity's frame time varies from frame to frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        internal static double time;

        public static int frameCount { get; private set; }
        public static string activeScene { get; private set; }
        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool quitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else pendingScene = name;
        }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad, builds the scene, then wakes
        /// the new objects one by one in creation order.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            activeScene = name;
            foreach (GameObject go in objects.Skip(first).ToList()) Wake(go);
        }

        /// <summary>One frame of FrameTime seconds: Start, FixedUpdate, Update, coroutines, end of frame.</summary>
        public static void Step()
        {
            frameCount++;
            time += FrameTime;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once per Step here, while Unity runs it zero or more times a frame
            // to keep up with its fixed timestep.
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in all) if (Live(b) && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) if (c.Ready()) c.Advance();
            foreach (Coroutine c in coroutines.ToList()) if (c.endOfFrame && !c.done) { c.endOfFrame = false; c.Advance(); }
            foreach (AsyncOperation op in asyncOps.ToList())
            {
                // Progress rises by 0.25 per Step, so an operation is done on its fourth Step and
                // its scene loads at the end of that frame; Unity's progress follows the real load
                // and can hold at 0.9 while scene activation is not allowed, which this stub does
                // not model.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress >= 1f) { op.isDone = true; asyncOps.Remove(op); pendingScene = op.scene; }
            }
            coroutines.RemoveAll(c => c.done);
            List<Object> doomed = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (Object o in doomed) if (!o.destroyed) DestroyNow(o);
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
            keysDown.Clear();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        /// <summary>The key reads as pressed (Input.GetKeyDown) during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void ApplicationQuit() { Broadcast("OnApplicationQuit"); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) if (Live(b) && b.awoken) Call(b, message, args);
        }

        /// <summary>A fresh start of the player, as after a domain reload: every object is dropped,
        /// time goes back to 0, and the static fields of the given assemblies and of the stand-ins'
        /// other namespaces return to their defaults.</summary>
        public static void Reset(params Assembly[] reload)
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); pendingDestroy.Clear(); asyncOps.Clear(); coroutines.Clear();
            keysDown.Clear(); keysPressed.Clear();
            time = 0; frameCount = 0; pendingScene = null; activeScene = null; quitRequested = false;
            foreach (Assembly a in reload.Append(typeof(Engine).Assembly))
                foreach (Type t in a.GetTypes())
                {
                    if (t.Namespace == "UnityEngine" || t.ContainsGenericParameters || t.FullName.Contains("<")) continue;
                    // A static field is set to its type's default rather than rerun from its
                    // initializer as a real domain reload would, so a static int declared as 5
                    // comes back as 0; readonly and const fields keep their values, so the
                    // engine's own readonly lists are cleared one by one above.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"))
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
        }

        /// <summary>Calls a method as Unity calls a script: an exception is logged and play goes on.</summary>
        public static object Invoke(object target, MethodInfo method, params object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Debug.Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.ToList()) if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static void Call(Component c, string message, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), message);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == args.Length) Invoke(c, m, args);
            else if (ps.Length == 0) Invoke(c, m);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return messages[(type, name)] = m;
        }

        /// <summary>Awake then OnEnable for the components of an object that is active in the
        /// hierarchy; OnDisable (and its coroutines stop) for one that is not.</summary>
        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed || !(c is MonoBehaviour b)) continue;
                if (go.activeInHierarchy)
                {
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.enabled && !b.enableCalled && go.activeInHierarchy && !b.destroyed) { b.enableCalled = true; Call(b, "OnEnable"); }
                }
                else
                {
                    StopCoroutines(b);
                    if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
                }
            }
        }

        static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children.ToList()) list.AddRange(Tree(child.gameObject));
            return list;
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (building) return;
            foreach (GameObject g in Tree(go)) if (!g.destroyed) Wake(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour m) || !m.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
        }

        static void DestroyNow(Object o)
        {
            // A Transform falls through to the last branch and is only marked destroyed, while
            // Unity refuses to destroy a Transform and logs an error.
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentT?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour b) StopCoroutines(b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            return Begin(owner, routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        /// <summary>Registers the coroutine and runs it to its first yield.</summary>
        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            c.Advance();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        int resumeFrame;
        double resumeAt;
        object waitOn;

        internal bool Ready()
        {
            if (done || endOfFrame) return false;
            if (waitOn is Coroutine child) return child.done;
            if (waitOn is AsyncOperation op) return op.isDone;
            return Engine.frameCount >= resumeFrame && Engine.time >= resumeAt - 1e-6;
        }

        internal void Advance()
        {
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Engine.LogException(e); return; }
            object y = routine.Current;
            waitOn = null;
            resumeFrame = Engine.frameCount + 1;
            resumeAt = 0;
            if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
            else if (y is WaitForEndOfFrame) endOfFrame = true;
            else if (y is AsyncOperation || y is Coroutine) waitOn = y;
            else if (y is IEnumerator e) waitOn = Engine.Begin(owner, e);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
