// Stand-in for the Unity engine (4.x API): the host that Unity would be. Host.Frame runs one frame
// of the life cycle (Start, FixedUpdate, physics and triggers, Update, coroutines, invokes,
// destroys); Host.Scenes holds what a test or the example builds for a scene name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        /// <summary>What builds a scene's objects, called after Application loads that scene name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Names of the clips played, in order.</summary>
        public static readonly List<string> Sounds = new List<string>();
        /// <summary>Exceptions thrown by scripts: as in Unity, each is logged and the frame goes on.</summary>
        public static readonly List<string> Errors = new List<string>();

        static void LogException(Exception e, string where)
        {
            Errors.Add(where + ": " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(where + ": " + e);
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public int frame;
        }

        /// <summary>Every object gone, time, input, screen and scenes reset.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear(); loads.Clear();
            Scenes.Clear(); Sounds.Clear(); Errors.Clear(); Physics2D.contacts.Clear();
            AndroidJavaObject.Calls.Clear();
            Time.Reset(); Input.Reset(); Resources.Reset();
            Screen.width = 854; Screen.height = 480;
            Application.loadedLevelName = string.Empty;
        }

        public static void Frame(int frames = 1)
        {
            for (int f = 0; f < frames; f++) OneFrame();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void OneFrame()
        {
            Time.Advance();
            var pending = nextFrame.ToList();
            nextFrame.Clear();
            foreach (Action a in pending) a();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && Runs(mb)) { mb.Wake(); mb.started = true; Call(mb, "Start", null); }
            // Exactly one FixedUpdate runs per frame here. Unity runs as many fixed steps as the
            // elapsed time calls for, which may be none or several.
            foreach (MonoBehaviour mb in Live()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate", null);
            Physics2D.Step();
            // No LateUpdate is called here, unlike Unity, which calls it after every Update.
            foreach (MonoBehaviour mb in Live()) if (mb.started && Runs(mb)) Call(mb, "Update", null);
            foreach (Coroutine co in coroutines.ToList())
            {
                // A coroutine is dropped only when its script or object is destroyed. Unity also
                // stops coroutines when the object is deactivated, but here they go on running on
                // an inactive object.
                if (co.owner.destroyed || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
                if (!Ready(co.wait)) continue;
                if (!Step(co)) coroutines.Remove(co);
            }
            foreach (Invocation inv in invokes.ToList())
            {
                if (inv.owner.destroyed || inv.owner.gameObject.destroyed) { invokes.Remove(inv); continue; }
                if (inv.due > Time.time || inv.frame >= Time.frameCount || !invokes.Contains(inv)) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 1e-4f);
                Call(inv.owner, inv.method, null);
            }
            foreach (AsyncOperation op in loads.ToList()) op.Tick();
            foreach (var d in destroys.ToList())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        static bool Ready(object wait)
        {
            if (wait is float until) return Time.time >= until;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is Coroutine co) return !coroutines.Contains(co);
            return true;
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { LogException(e, co.owner.GetType().Name + " coroutine"); return false; }
            object y = co.routine.Current;
            co.wait = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
            return true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            // Not before the next frame, as in Unity: a script started this frame gets its Start first.
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate, frame = Time.frameCount });
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            if (obj is GameObject go && !go.inScene) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // No OnDestroy or OnDisable message is sent to the destroyed scripts, unlike Unity.
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Tree().ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Destroys every scene object that was not kept with DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Calls a script's method by name: with the argument when it takes one of that type, else without.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = arg == null ? null : FindMethod(mb.GetType(), name, 1);
            object[] args = null;
            if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) args = new[] { arg };
            else m = FindMethod(mb.GetType(), name, 0);
            if (m == null && (m = FindMethod(mb.GetType(), name, 1)) != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new[] { p.IsValueType ? Activator.CreateInstance(p) : null };
            }
            if (m == null) return;
            try { if (m.Invoke(mb, args) is IEnumerator e) mb.StartCoroutine(e); }
            catch (TargetInvocationException e) { LogException(e.InnerException, mb.GetType().Name + "." + name); }
        }

        /// <summary>Copies a component's fields to its copy; references into the copied tree are remapped.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Host).Assembly || from.GetType().Namespace == null && from.GetType().Assembly.GetName().Name == "NGUI";
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Material m) return new Material { color = m.color };
            if (v is Array a && !(v is string))
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) nl.Add(CopyValue(o, map));
                return nl;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; }
        internal static void Advance()
        {
            // Every frame lasts a fixed 1/60 s, scaled by timeScale, and real time advances by the
            // same 1/60 s. In Unity, deltaTime and realtimeSinceStartup follow the real clock.
            deltaTime = timeScale / 60f;
            time += deltaTime;
            realtimeSinceStartup += 1 / 60f;
            frameCount++;
        }
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        static readonly bool[] buttons = new bool[3];
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static void SetMouseButton(int button, bool pressed) { buttons[button] = pressed; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void SetKeyDown(KeyCode key) { next.Add(key); }
        internal static void EndFrame() { down.Clear(); down.UnionWith(next); next.Clear(); }
        internal static void Reset() { Array.Clear(buttons, 0, 3); down.Clear(); next.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size stands in for the display, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width = 854;
        public static int height = 480;
    }

    public class Camera : Behaviour
    {
        static readonly Camera mainCamera = new Camera();
        /// <summary>
        /// This is always the same camera, unlike Unity, which returns the first enabled camera
        /// tagged MainCamera, or null if there is none.
        /// </summary>
        public static Camera main { get { return mainCamera; } }
        /// <summary>Screen and world coordinates are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for the process only and Save does nothing, unlike Unity, which
        /// keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }
}
