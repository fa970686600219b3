// Stand-in for the Unity engine's core: objects, the GameObject hierarchy, script messages, Invoke,
// coroutines, time, input, PlayerPrefs, scenes and resources. It draws nothing; a host program
// registers scenes and prefabs and drives the frame loop through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Live(o) is not null;
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();
        public static void Destroy(Object o) { if (o) Engine.doomed.Add(o); }
        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? (o as Component)?.gameObject).persistent = true;

        /// <summary>
        /// Only a GameObject can be cloned in this stub: any other Object fails the cast and
        /// throws. Unity also clones from a component, copying its whole object and returning the
        /// matching component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject go = Engine.Clone((GameObject)original, map);
            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
            foreach (var c in map.Values.OfType<MonoBehaviour>()) Engine.Remap(c, map);
            Engine.Refresh(go);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, persistent, asset;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToArray();

        /// <summary>
        /// The options argument is ignored here, so RequireReceiver reports nothing when no method
        /// matches. Unity logs an error in that case.
        /// </summary>
        public void SendMessageUpwards(string method, SendMessageOptions options) => Send(method, null, false);
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) => Send(method, value, true);
        void Send(string method, object value, bool hasValue)
        {
            if (!activeInHierarchy) return;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    MethodInfo m = Engine.Method(b.GetType(), method, hasValue ? 1 : 0);
                    if (m != null && (!hasValue || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) Engine.Invoke(b, m, hasValue ? new[] { value } : null);
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) => gameObject.SendMessageUpwards(method, value, options);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag. Update keeps coming and OnDisable or OnEnable
        /// waits until the next Refresh of the object, whereas Unity reacts as soon as the value
        /// changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Pending { owner = this, method = method, due = Engine.now + time });
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == method);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines) if (c.owner == this && c.routine == routine) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double resumeAt;
        internal long frame;
        internal object wait;

        /// <summary>
        /// Any yielded value other than WaitForSeconds or an AsyncOperation, a Coroutine included,
        /// resumes on the next frame. In Unity a yielded Coroutine waits until that coroutine
        /// finishes.
        /// </summary>
        internal bool Ready => wait is AsyncOperation op ? op.isDone : Engine.frame > frame && Engine.now >= resumeAt;
        internal void Step()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); done = true; }
            if (done) return;
            wait = routine.Current;
            frame = Engine.frame;
            resumeAt = Engine.now + (wait is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { F, G, H, LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory and only ints are kept. Unity's PlayerPrefs
        /// writes them to disk and also stores floats and strings.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        internal static void LogException(Exception e) => Console.Error.WriteLine((e is TargetInvocationException t ? t.InnerException : e).ToString());
        /// <summary>
        /// Empty in this stub; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// The host's side of the stand-in: scenes, prefabs, the frame loop.
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal class Pending { public MonoBehaviour owner; public string method; public double due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static long frame;
        internal static string nextScene;
        static bool building;
        static float fixedTime;

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void AddResource(string path, GameObject prefab) { resources[path] = Prefab(prefab); prefab.persistent = true; }
        /// Marks a host-built object as a prefab: it never runs; its clones do.
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }
        public static IEnumerable<GameObject> Roots() => objects.Where(g => !g.destroyed && g.transform.parent == null).ToList();
        public static IEnumerable<Component> Components() => components.Where(c => !c.destroyed).ToList();
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// Loads a scene made by the given builder at once, as SceneManager.LoadScene does at the end of a frame.
        public static void Load(string name) { SceneManager.LoadScene(name); LoadPending(); }

        /// Clears everything, kept objects and saved values included, and seeds Random, for a fresh start that replays alike.
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); loads.Clear(); doomed.Clear();
            PlayerPrefs.DeleteAll(); Input.down.Clear(); Input.axes.Clear();
            Input.acceleration = Vector3.zero; Input.touches = new Touch[0];
            Time.timeScale = 1f; AudioListener.volume = 1f; nextScene = null; now = 0; fixedTime = 0;
            Physics.Reset(); resources.Clear(); Random.Seed(1);
        }

        /// Runs the game for the given seconds at 60 frames a second.
        public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1f / 60f); }

        public static void Frame(float dt)
        {
            float scaled = dt * Time.timeScale;
            frame++;
            Starts();
            // Fixed steps here are always 0.02 s, with no cap on how many run in one frame. In
            // Unity, Time.fixedDeltaTime can be changed and Time.maximumDeltaTime limits catch-up.
            for (fixedTime += scaled; fixedTime >= 0.02f - 1e-5f; fixedTime -= 0.02f)
            {
                Time.deltaTime = 0.02f;
                Starts();
                Message("FixedUpdate");
                Physics.Step(0.02f);
            }
            Time.deltaTime = scaled;
            now += scaled;
            Starts();
            Message("Update");
            foreach (var agent in Live<AI.NavMeshAgent>()) agent.Move(scaled);
            foreach (var p in invokes.Where(p => p.due <= now + 1e-6).OrderBy(p => p.due).ToList())
                if (invokes.Remove(p) && !p.owner.destroyed) Invoke(p.owner, Method(p.owner.GetType(), p.method), null);
            foreach (var c in coroutines.ToList())
                if (!c.done && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);
            Message("LateUpdate");
            Input.down.Clear();
            foreach (var op in loads.ToList())
                if ((op.progress = Math.Min(0.9f, op.progress + dt)) >= 0.9f) { nextScene = op.scene; op.isDone = true; loads.Remove(op); }
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            Sweep();
            LoadPending();
        }

        static void LoadPending()
        {
            if (nextScene == null) return;
            string name = nextScene;
            nextScene = null;
            foreach (var g in Roots().Where(g => !g.persistent)) Kill(g);
            Sweep();
            building = true;
            try { scenes[name](); } finally { building = false; }
            foreach (var g in Roots()) Refresh(g);
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var t in Tree(g)) { t.destroyed = true; foreach (var c in t.components) c.destroyed = true; }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        /// Drops what Kill marked destroyed, once after a batch of kills.
        static void Sweep()
        {
            objects.RemoveAll(x => x.destroyed);
            components.RemoveAll(x => x.destroyed);
            coroutines.RemoveAll(x => x.owner.destroyed);
            invokes.RemoveAll(p => p.owner.destroyed);
        }

        internal static IEnumerable<T> Live<T>() => components.Where(c => !c.destroyed).OfType<T>().ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var child in g.transform.children.ToList())
                foreach (var x in Tree(child.gameObject)) yield return x;
        }

        /// Brings every behaviour under g in line with its active state: Awake once, OnEnable, OnDisable.
        internal static void Refresh(GameObject g)
        {
            if (building) return;
            foreach (var go in Tree(g))
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
                    bool should = go.activeInHierarchy && b.enabled;
                    if (should && !b.on) { b.on = true; Call(b, "OnEnable"); }
                    else if (!should && b.on) { b.on = false; b.StopAllCoroutines(); Call(b, "OnDisable"); }
                }
        }

        static void Starts()
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.on && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
        }

        static void Message(string method)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.on && b.started && !b.destroyed) Call(b, method);
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), method, args.Length);
            if (m != null) Invoke(b, m, args.Length == 0 ? null : args);
        }

        internal static MethodInfo Method(Type t, string name, int count = 0)
        {
            if (!messages.TryGetValue((t, name + count), out MethodInfo m))
                messages[(t, name + count)] = m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
            return m;
        }

        internal static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e); }
        }

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, self = src.self };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                if (copy is MonoBehaviour b) b.awoken = b.on = b.started = false;
                map[c] = go.Attach(copy);
            }
            foreach (var child in src.transform.children)
                Clone(child.gameObject, map).transform.Adopt(go.transform);
            return go;
        }

        /// Points a cloned script's references inside the cloned hierarchy at the clones; arrays and lists are copied.
        internal static void Remap(MonoBehaviour b, Dictionary<Object, Object> map)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(b);
                    if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(b, to);
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(b, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) copy.Add(e is Object x && map.TryGetValue(x, out Object m) ? m : e);
                        f.SetValue(b, copy);
                    }
                }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
