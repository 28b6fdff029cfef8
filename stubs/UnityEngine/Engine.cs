// A plain stand-in for the game engine, which is not here: the frame loop, messages, Invoke,
// coroutines, destroys, cloning, scenes, time, keys and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == (object)this && i.method == methodName);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == (object)this && r.name == methodName);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == (object)this);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's side: runs frames, wakes objects and keeps the scene.</summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public long seq; }
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public object wait; public double resumeAt; public int frame; }
        enum Phase { Fixed, Update, EndOfFrame }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static double now;
        static int orderCounter;
        static long invokeCounter;

        /// <summary>Exceptions that scripts threw; the frame goes on after each, as in the engine.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static int frameCount { get; private set; }

        internal static int NextOrder() => ++orderCounter;
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene).ToList();

        /// <summary>A GameObject outside the scene: its scripts wake only in its clones.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            g.isPrefab = true;
            return g;
        }

        public static void Step(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        public static void Step()
        {
            frameCount++;
            // Every frame lasts a fixed 0.02 seconds times timeScale, and FixedUpdate runs exactly
            // once per frame below, whereas Unity measures real frame time and may run FixedUpdate
            // zero or several times in one frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            Input.NextFrame();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.awoken && !mb.started && Alive(mb) && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics.Simulate(Time.deltaTime);
            Resume(Phase.Fixed);
            Broadcast("Update");
            Resume(Phase.Update);
            Broadcast("LateUpdate");
            Resume(Phase.EndOfFrame);
            RunInvokes();
            foreach (Animator a in components.OfType<Animator>().Where(a => Alive(a) && a.isActiveAndEnabled).ToList())
                a.Advance(Time.deltaTime);
            Renderer.UpdateVisibility();
            foreach (var d in destroys.Where(d => d.at <= now + 1e-6).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        /// <summary>Empties the scene, time and keys for the next test.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); components.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear();
            SceneManager.builders.Clear();
            Physics.Clear();
            Exceptions.Clear();
            now = 0; frameCount = 0;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0.02f;
            Input.Clear();
            Random.InitState(1);
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().Where(Alive).ToList();
        static bool Alive(Component c) => c && c.gameObject.inScene;

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Alive(mb) && mb.isActiveAndEnabled) Call(mb, message);
        }

        /// <summary>Sends one message to every script on the object.</summary>
        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (Alive(mb) && mb.isActiveAndEnabled) Call(mb, message, arg == null ? new object[0] : new[] { arg });
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name + args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name + args)] = m;
        }

        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Exceptions.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c && !c.enabledSent && c.gameObject.activeInHierarchy)
            {
                c.enabledSent = true;
                c.EngineEnable();
                Call(c, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (!c.enabledSent) return;
            c.enabledSent = false;
            routines.RemoveAll(r => r.owner == (object)c);
            Call(c, "OnDisable");
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through the part of the tree whose state changed.</summary>
        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (Transform t in Changed(g.transform).ToList())
                foreach (Component c in t.gameObject.components.ToList())
                {
                    if (nowActive && t.gameObject.activeInHierarchy) Wake(c);
                    else if (!nowActive) Sleep(c);
                }
        }

        static IEnumerable<Transform> Changed(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToList())
                if (c.gameObject.activeSelfValue)
                    foreach (Transform x in Changed(c)) yield return x;
        }

        internal static void WakeTree(GameObject root)
        {
            foreach (Transform t in root.transform.Walk(false).ToList())
                foreach (Component c in t.gameObject.components.ToList())
                    if (t.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!destroys.Any(d => ReferenceEquals(d.obj, obj))) destroys.Add((obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            if (obj is Component comp)
            {
                Sleep(comp);
                if (comp.awoken) Call(comp, "OnDestroy");
                Forget(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            var g = (GameObject)obj;
            g.transform.parent?.children.Remove(g.transform);
            foreach (Transform t in g.transform.Walk(true).ToList())
            {
                foreach (Component c in t.gameObject.components.ToList())
                {
                    Sleep(c);
                    if (c.awoken) Call(c, "OnDestroy");
                    Forget(c);
                }
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            invokes.RemoveAll(i => i.owner == (object)c);
            routines.RemoveAll(r => r.owner == (object)c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = now + time, rate = rate, seq = ++invokeCounter });

        static void RunInvokes()
        {
            var pass = invokes.ToList();
            for (int guard = 0; guard < 10000; guard++)
            {
                Invocation next = pass.Where(i => i.due <= now + 1e-6 && invokes.Contains(i))
                    .OrderBy(i => i.due).ThenBy(i => i.seq).FirstOrDefault();
                if (next == null) return;
                if (next.rate > 0) next.due += next.rate;
                else { invokes.Remove(next); pass.Remove(next); }
                if (next.owner) Call(next.owner, next.method);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null) return null;
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frameCount;
            if (r.wait is WaitForSeconds w) r.resumeAt = now + w.seconds;
        }

        static void Resume(Phase phase)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                bool due = r.wait switch
                {
                    WaitForFixedUpdate _ => phase == Phase.Fixed && r.frame < frameCount,
                    WaitForEndOfFrame _ => phase == Phase.EndOfFrame,
                    WaitForSeconds _ => phase == Phase.Update && r.resumeAt <= now + 1e-6,
                    _ => phase == Phase.Update && r.frame < frameCount,
                };
                if (due) Advance(r);
            }
        }

        /// <summary>Deep-copies a hierarchy; references inside it point into the copy.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            var gos = new List<GameObject>();
            foreach (Transform t in source.transform.Walk(true))
            {
                // The shallow copy keeps every field, private and non-serialized ones included,
                // and leaves lists or other reference fields that hold no engine objects shared
                // with the source, whereas Unity's Instantiate copies only serialized data and
                // gives the clone its own copy of it.
                GameObject g = t.gameObject, c = (GameObject)g.ShallowCopy();
                c.components = new List<Component>();
                c.isPrefab = false; c.keepOnLoad = false; c.order = NextOrder();
                objects.Add(c);
                map[g] = c;
                gos.Add(c);
                foreach (Component comp in g.components)
                {
                    var cc = (Component)comp.ShallowCopy();
                    cc.awoken = cc.started = cc.enabledSent = false;
                    cc.gameObject = c;
                    cc.order = NextOrder();
                    c.components.Add(cc);
                    components.Add(cc);
                    map[comp] = cc;
                    copies.Add(cc);
                }
            }
            foreach (Component cc in copies)
            {
                for (Type t = cc.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(cc, Remap(f.GetValue(cc), map));
                cc.Cloned(map);
            }
            GameObject root = gos[0];
            root.name = source.name + "(Clone)";
            root.transform.parentValue = null;
            root.transform.position = position;
            root.transform.rotation = rotation;
            if (!loading) WakeTree(root);
            return root;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]):
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object x in l) list.Add(Remap(x, map));
                    return list;
                default:
                    return value;
            }
        }

        internal static void LoadScene(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            destroys.RemoveAll(d => !d.obj);
            Physics.Clear();
            int first = orderCounter;
            loading = true;
            try
            {
                SceneManager.builders[index]();
            }
            finally
            {
                loading = false;
            }
            var woken = objects.Where(g => g.order > first && g.inScene).ToList();
            foreach (GameObject g in woken)
                foreach (Component c in g.components.ToList())
                    if (g.activeInHierarchy && c) Wake(c);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Only these keys exist, and their numbers follow declaration order rather than Unity's
    /// character-based key codes, so casting a key to or from int gives different values than in
    /// Unity.
    /// </summary>
    public enum KeyCode
    {
        None, Return, Space, LeftShift, Alpha1, Alpha2, Alpha3,
        A, C, D, E, F, H, J, K, L, O, U
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> current = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);
        internal static void NextFrame()
        {
            previous = current;
            current = new HashSet<KeyCode>(held);
        }
        internal static void Clear()
        {
            held.Clear(); current.Clear(); previous.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => current.Contains(key);
        public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !current.Contains(key) && previous.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Both DrawRay overloads do nothing here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>The host registers the code that builds the scene with this build index.</summary>
        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;
        /// <summary>
        /// The old scene is torn down and the new one built and woken at once inside this call,
        /// whereas Unity's LoadScene completes the switch only in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
