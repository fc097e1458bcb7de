// Plain stand-in for the Unity engine core (UnityEngine), which cannot run here: objects, components,
// the frame loop with coroutines and invokes, time and player prefs. Only what the scripts, the
// example and the tests call; no rendering, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Gone => destroyed;
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.Gone;
        public static GameObject Instantiate(GameObject original) => original.Clone(null, "(Clone)");
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject g = Instantiate(original);
            g.transform.position = position;
            return g;
        }
        /// <summary>
        /// Only a GameObject is removed, and at once; Unity also destroys components and delays the
        /// removal to the end of the frame.
        /// </summary>
        public static void Destroy(Object o) => (o as GameObject)?.Remove();
        public static T FindObjectOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Bind(new Transform());
            Engine.objects.Add(this);
        }
        T Bind<T>(T c) where T : Component
        {
            c.gameObject = this;
            // The Transform stays out of the component list, so GetComponent<Transform>() and
            // GetComponents<Component>() miss it here, where Unity includes it.
            if (!(c is Transform)) components.Add(c);
            return c;
        }
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Activation sends OnEnable only to this object's own started, enabled behaviours, not
            // to its children's, and deactivating sends no OnDisable; Unity does both.
            if (activeInHierarchy)
                foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
                    if (b.started && b.enabled) Engine.Send(b, "OnEnable");
        }
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Bind(new T());
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are included here, while Unity's parameterless GetComponentsInChildren
        /// skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        /// <summary>
        /// Matches the exact name only; Unity's GameObject.Find also accepts a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the method on each MonoBehaviour that has one; an IEnumerator one is started by name.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                if (m.ReturnType == typeof(IEnumerator)) b.StartCoroutine(methodName, value);
                else Engine.Call(b, m, value);
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal GameObject Clone(Transform parent, string suffix)
        {
            GameObject g = new GameObject(name + suffix) { tag = tag, layer = layer, activeSelf = activeSelf };
            g.transform.position = transform.position;
            g.transform.parent = parent;
            // Components are shallow copies, so fields that point into the original's hierarchy
            // still point there; Unity remaps them to the clone.
            foreach (Component c in components) g.Bind(c.Copy());
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(g.transform, "");
            return g;
        }
        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Gone => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            if (c is Behaviour b) b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        internal bool started;
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                // Enabling sends OnEnable, but disabling sends no OnDisable, unlike Unity.
                bool wake = value && !on && started && gameObject.activeInHierarchy;
                on = value;
                if (wake) Engine.Send(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            if (m == null) Debug.Log("Coroutine '" + methodName + "' couldn't be started on " + name);
            else if (Engine.Call(this, m, value) is IEnumerator routine) Engine.Start(this, methodName, routine);
        }
        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, null, routine);
        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in Engine.routines)
                if (r.owner == this && r.name == methodName) r.done = true;
        }
        public void Invoke(string methodName, float time) => Engine.Start(this, null, Later(methodName, time));
        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        /// <summary>
        /// A plain world position: moving a parent leaves its children where they are, whereas
        /// Unity moves them along with it.
        /// </summary>
        public Vector3 position;
        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
        public Transform root => up == null ? this : up.root;
        /// <summary>
        /// Looks only at direct children by exact name; Unity's Transform.Find also takes a path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class Collider : Component { public bool enabled = true; }
    public class CapsuleCollider : Collider { }
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
        public float angularDrag;
    }
    public class SpriteRenderer : Component { }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string trigger;
        public string state;
        public void SetBool(string n, bool value) => bools[n] = value;
        public void SetTrigger(string n) => trigger = n;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => PlayOneShot(null);
        public void PlayOneShot(AudioClip c) => Debug.Log("AudioSource " + name + " plays " + (c ? c.name : "its clip"));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
    public struct Quaternion { public static Quaternion identity => default; }
    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
    public static class Time
    {
        public static float timeScale = 1;
        internal static double time, realtime;
    }
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }
    public class HideInInspector : Attribute { }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live in memory for this process only; Unity saves PlayerPrefs between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
    public static class Application
    {
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Debug.Log("Application.Quit (the process goes on)");
    }
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The host's frame loop, the one stand-in-only part: Run advances the game in frames of 0.02 s.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        /// <summary>Set by the host: builds scene N into the (empty) current scene.</summary>
        public static Action<int> BuildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal IEnumerator body;
            internal double wake;
            internal bool real, done;
            internal int frame;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            frame++;
            Time.realtime += frameTime;
            Time.time += frameTime * Time.timeScale;
            foreach (Behaviour b in Live())
                if (!b.started) { b.started = true; Send(b, "OnEnable"); Send(b, "Start"); }
            if (Time.timeScale > 0)
                foreach (Behaviour b in Live()) if (b.started) Send(b, "FixedUpdate");
            foreach (Behaviour b in Live()) if (b.started) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.frame >= frame) continue;
                // Only a destroyed owner ends a coroutine here; Unity also stops coroutines when
                // the owner's GameObject is deactivated.
                if (!r.owner) r.done = true;
                else if ((r.real ? Time.realtime : Time.time) + 1e-6 >= r.wake) r.done = !Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        static IEnumerable<Behaviour> Live() => objects.ToArray()
            .Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Behaviour>().ToArray())
            .Where(b => b.enabled);

        internal static void Start(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, name = name, body = body };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(r.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
                return false;
            }
            r.frame = frame;
            r.real = r.body.Current is WaitForSecondsRealtime;
            r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds
                : r.body.Current is WaitForSecondsRealtime rt ? Time.realtime + rt.seconds : 0;
            return true;
        }

        /// <summary>Ends every object of the current scene with its coroutines and invokes.</summary>
        internal static void Clear()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            foreach (Routine r in routines) r.done = true;
            routines.Clear();
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out MethodInfo m))
                methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return m;
        }

        internal static object Send(Behaviour target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            return m == null ? null : Call(target, m, null);
        }

        /// <summary>Calls m with value as its first argument (a number converted to the parameter's type); the other parameters take their defaults.</summary>
        internal static object Call(Behaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            try
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    Type t = ps[i].ParameterType;
                    if (i == 0 && value != null)
                        args[i] = value is IConvertible && !t.IsInstanceOfType(value) ? Convert.ChangeType(value, t, CultureInfo.InvariantCulture) : value;
                    else
                        args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : t.IsValueType ? Activator.CreateInstance(t) : null;
                }
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Exception inner = e.InnerException ?? e;
                Debug.Log(target.GetType().Name + "." + m.Name + ": " + inner.GetType().Name + ": " + inner.Message);
                return null;
            }
        }
    }
}
