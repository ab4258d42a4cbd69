// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and the
// Android Java bridge): a plain host with no physics, rendering or sound. The host program declares
// the settings, registers the scenes, sets the input and calls Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Abs(float f) => Math.Abs(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Time
    {
        public static float time, deltaTime;
        public static int frameCount;
    }

    public enum KeyCode { P = 112 }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 can read as held here; Unity reports the other mouse buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width;
    }

    public static class Debug
    {
        public static bool paused;

        public static void Break()
        {
            paused = true;
            Console.WriteLine("editor: paused");
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the host adds the user layers of the project's settings.
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static string bundleIdentifier, openedURL;
        public static SystemLanguage systemLanguage;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("open: " + url);
        }
    }

    public class ExecuteInEditMode : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only GameObjects are accepted: passing a component throws InvalidCastException here,
        /// where Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool Active => activeSelf && (transform.parent == null || transform.parent.gameObject.Active);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.Active);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs even on an inactive object here; Unity delays a new component's Awake
            // until its object becomes active.
            component.Call("Awake");
            if (Active) component.Call("OnEnable");
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Only this object's own behaviours get OnEnable or OnDisable here; Unity also
            // notifies the active children below it.
            foreach (Behaviour b in GetComponents<Behaviour>()) if (b.enabled) b.Call(value ? "OnEnable" : "OnDisable");
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Calls the method on each component that has it, public or not, as Unity's messages do.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently here; Unity's default SendMessage
            // logs an error when nothing receives it.
            foreach (Component c in components.ToArray()) c.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        // No rotation or scale: a child's position is its parent's plus its own.
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
        public Vector3 eulerAngles => localEulerAngles;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.Active) Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public Vector3 force;

        /// <summary>
        /// The pushes only add up in force here, and nothing moves the body, unlike Unity's
        /// physics.
        /// </summary>
        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component { }

    // What the host's physics hands to OnCollisionEnter: the other object that was touched.
    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly Collider collider;
        public readonly Rigidbody rigidbody;

        public Collision(Collider other)
        {
            collider = other;
            gameObject = other.gameObject;
            rigidbody = other.GetComponent<Rigidbody>();
        }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Stop here; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // The Android Java bridge: each object records what is called on it.
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) => calls.Add((methodName, args));

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // Always returns the type's default here instead of a value from Java.
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // The activity of UnityPlayer.currentActivity; it keeps the intents it is asked to start.
        public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        public AndroidJavaClass(string className) : base(className) { }

        // A constant such as Intent.ACTION_SEND answers its own name.
        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity" ? currentActivity : (object)fieldName);

        // The result is an object of this class that records the static call which made it.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(className);
            result.Call(methodName, args);
            return (T)(object)result;
        }
    }

    // The host's side of the engine: the objects of the loaded scenes and the frame.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float at)> coroutines =
            new List<(MonoBehaviour, IEnumerator, int, float)>();

        // Runs the routine to its next yield; WaitForSeconds resumes once Time.time reaches its end,
        // null on the next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                coroutines.Add((owner, routine, Time.frameCount, Time.time + wait));
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (Behaviour b in Running().Where(b => !b.started)) {
                b.started = true;
                b.Call("Start");
            }
            // FixedUpdate runs exactly once per Frame here; Unity runs it on its own fixed
            // timestep, zero or several times per frame.
            foreach (Behaviour b in Running()) b.Call("FixedUpdate");
            foreach (Behaviour b in Running()) b.Call("Update");
            foreach (var c in coroutines.ToArray()) {
                // A coroutine whose object is inactive waits here and resumes once the object is
                // active again; Unity stops an object's coroutines when the object is deactivated.
                if (c.frame < Time.frameCount && c.at <= Time.time && c.owner.gameObject.Active && coroutines.Remove(c)) {
                    Resume(c.owner, c.routine);
                }
            }
            Input.keysDown.Clear();
            foreach (GameObject o in destroying.ToArray()) Remove(o);
            destroying.Clear();
            if (SceneManager.loading != null) {
                Clear(false);
                SceneManager.active = SceneManager.loading;
                SceneManager.loading = null;
                Console.WriteLine("scene: " + SceneManager.active);
                SceneManager.scenes[SceneManager.active]();
            }
        }

        // Destroys every object at once: with all, those kept by DontDestroyOnLoad too.
        public static void Clear(bool all)
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && (all || !o.kept)).ToArray()) Remove(o);
        }

        static List<Behaviour> Running() =>
            objects.Where(o => o.Active).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();

        static void Remove(GameObject o)
        {
            if (o.destroyed) return;
            foreach (Transform child in o.transform.children.ToArray()) Remove(child.gameObject);
            if (o.Active) foreach (Behaviour b in o.GetComponents<Behaviour>()) if (b.enabled) b.Call("OnDisable");
            foreach (Component c in o.components) {
                c.Call("OnDestroy");
                c.destroyed = true;
            }
            o.destroyed = true;
            o.transform.parent = null;
            objects.Remove(o);
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, o));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The scenes of the build settings, each built by the host's code.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string loading, active;

        public static void LoadScene(string sceneName) => loading = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
