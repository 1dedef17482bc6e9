// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the members that src/ calls,
// kept plain, and a small player loop (PlayerLoop) through which the example and the tests play the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // False once destroyed, as `if (child.GetComponent<Rigidbody>())` expects.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original) => original.Clone(null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.time + t));

        internal virtual void DestroyNow() => destroyed = true;

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only flips the flag: no OnEnable or OnDisable is sent, as Unity would send to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is dropped silently, whereas Unity's SendMessage logs
            // an error for a missing receiver by default.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Call(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that no object has gives null here, whether or not it is defined; Unity throws
        /// when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        // A copy with copies of the components and children; the root is named "(Clone)" as in Unity.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            PlayerLoop.objects.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.awoken)) PlayerLoop.Call(behaviour, "OnDestroy");
            foreach (Component component in components) component.destroyed = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // A memberwise copy: a field that points into the prefab still points at the prefab's
            // object, whereas Unity's Instantiate points such references at the matching clone.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    // Positions add up along the parents; rotations are kept as set, without a hierarchy.
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        /// <summary>
        /// The shortest turn of forward onto the target direction, which can roll the object about
        /// that axis; Unity's LookAt also keeps the up axis toward world up.
        /// </summary>
        public void LookAt(Transform target) => rotation = Quaternion.FromToRotation(Vector3.forward, target.position - position);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>
    /// The host's part: the build order, a callback that builds a level's objects, and the frames. Each frame
    /// advances the clock, calls Awake then Start once on new behaviours of active objects and Update on
    /// enabled ones, then runs the due Invokes and Destroys.
    /// </summary>
    public static class PlayerLoop
    {
        public static string[] Levels = new string[0];
        public static Action<string> BuildLevel;
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool Quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => pressed.Add(key);

        // Takes an object out of the level, to be instantiated as a prefab.
        public static GameObject Prefab(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform) Prefab(child.gameObject);
            return o;
        }

        internal static void Load(int index)
        {
            string level = Levels[index];
            foreach (GameObject o in objects.ToList()) o.DestroyNow();
            invokes.Clear();
            destroys.Clear();
            Application.loadedLevel = index;
            Debug.Log("Level " + index + ": " + level);
            BuildLevel(level);
        }

        // Runs frames for the given time (at least one frame).
        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Ceiling(seconds * 64)); n > 0; n--) Frame();
        }

        static void Frame()
        {
            Time.time += Time.deltaTime;
            keys.Clear();
            keys.UnionWith(pressed);
            pressed.Clear();
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Awake waits for the first frame after the object was made, since live is taken at
            // the start of Frame; Unity calls Awake of an active object inside Instantiate or
            // AddComponent, before either returns.
            foreach (MonoBehaviour b in live)
                if (b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in live)
                if (b && b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
                if (invokes.Remove(due) && due.target) Call(due.target, due.method);
            foreach (var due in destroys.Where(d => d.due <= Time.time).ToList())
                if (destroys.Remove(due)) due.target.DestroyNow();
        }

        // Calls a script's message by name, public or not; an exception is logged, as Unity does.
        internal static void Call(MonoBehaviour b, string method, object value = null)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, b); }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => PlayerLoop.Load(index);
        /// <summary>
        /// An unknown name gives index -1, and Load then throws on Levels[-1]; Unity logs an error
        /// and loads nothing.
        /// </summary>
        public static void LoadLevel(string name) => PlayerLoop.Load(Array.IndexOf(PlayerLoop.Levels, name));

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            PlayerLoop.OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only sets the flag, and frames still run if Run is called again, whereas Unity's
            // player closes.
            PlayerLoop.Quit = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Advances only by the fixed deltaTime in each Frame, so it is the frame count over 64,
        /// scaled by timeScale, rather than measured real time as in Unity.
        /// </summary>
        public static float time { get; internal set; }
        public static float timeScale = 1;
        // 64 frames a second: a power of two, so the clock adds up exactly.
        public static float deltaTime => timeScale / 64;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception, Object context) => Console.Error.WriteLine(exception);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held in memory for this process only, and Save does nothing; Unity writes
        /// them to disk so they last between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max is never returned, because NextDouble stays below 1; Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Handheld
    {
        public static void StartActivityIndicator() => Debug.Log("Activity indicator");
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // The shortest rotation from one direction to the other.
        public static Quaternion FromToRotation(Vector3 a, Vector3 b)
        {
            Quaternion q = new Quaternion(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x,
                a.magnitude * b.magnitude + a.x * b.x + a.y * b.y + a.z * b.z);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n == 0 ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    // Forces act at once on a unit mass: no integration of the motion, nothing on a kinematic body.
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force;
        }

        public void AddTorque(Vector3 torque)
        {
            if (!isKinematic) angularVelocity += torque;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    // What the physics engine hands to OnCollisionEnter; the host makes one for each contact.
    public class Collision
    {
        public readonly Collider collider;
        public readonly ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;

        public Collision(Collider collider, Vector3 point, Vector3 normal)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point, normal = normal } };
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float value) ? value : 0;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastOneShot;
        public int oneShots;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays " + clip);
            lastOneShot = clip;
            oneShots++;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

// src/ names these in usings and calls nothing from them.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.EventSystems { }
