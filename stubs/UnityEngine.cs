// Stand-in for the Unity engine: only the members the game's scripts call, with Unity's rules,
// plus the host's part that the example drives (scene builders, frames, clicks, SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, unlike Unity, which adds the required component when
        /// the script is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity null: a destroyed object equals null and is false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every object gets a RectTransform in this stub, unlike Unity, where new GameObject
            // gets a plain Transform.
            AddComponent<RectTransform>();
        }
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            // No Awake or OnEnable is sent here, unlike Unity, which sends them at once when the
            // object is active.
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (Engine.awake && wasActive != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        // Reaches disabled behaviours too, as Unity's trigger messages do.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                // A message that no component takes is dropped silently here, while Unity's
                // default for this overload logs an error.
                Engine.Send(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Depth first, active objects only.
        public T GetComponentInChildren<T>()
        {
            T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
            foreach (Transform child in transform)
            {
                if (found == null)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 angles;
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
        private static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
        /// <summary>
        /// Euler angles are added here. Unity composes the rotation in local space, so the two can
        /// differ once more than one axis is involved.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;

        // Unity turns by z, then x, then y, so forward depends on x (pitch) and y (yaw) only.
        public Vector3 forward
        {
            get
            {
                double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool changed = isEnabled != value;
                isEnabled = value;
                if (changed && Engine.awake && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            // The coroutine runs even on an inactive object here, while Unity refuses to start a
            // coroutine there and logs an error.
            coroutine.Step();
            return coroutine;
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            done = !routine.MoveNext();
            frame = Time.frameCount;
            // Any yield other than WaitForSeconds resumes next frame here, while Unity waits for a
            // yielded coroutine or AsyncOperation to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        internal string sceneName;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing here and prints the clip's name.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[Sound] " + clip.name);
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
    }

    public class Collider : Component
    {
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static double time;
        internal static int frameCount;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // The critically damped spring x'' = -w^2 x - 2w x' with w = 2 / smoothTime, solved exactly
        // over one frame of game time.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unity's version also approximates the exponential and clamps a result that passes
            // the target; this one does neither.
            float omega = 2f / smoothTime, t = Time.deltaTime, x = current - target;
            float decay = (float)Math.Exp(-omega * t), c = currentVelocity + omega * x;
            currentVelocity = (currentVelocity - omega * c * t) * decay;
            return target + (x + c * t) * decay;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
    }

    public static class Application
    {
        public static string identifier = "com.example.game";
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        public static void Quit()
        {
            Console.WriteLine("[Quit]");
            quitting?.Invoke();
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The host's loop: messages by reflection, frames of fixed length, coroutines.
    /// </summary>
    public static class Engine
    {
        public const float FrameLength = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool awake;
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Sets a field as Unity's deserializer does: by name, private ones and base classes' too.
        public static T Set<T>(this T target, string field, object value)
        {
            FieldInfo info = null;
            for (Type type = target.GetType(); info == null; type = type.BaseType)
            {
                info = type.GetField(field, Declared);
            }
            info.SetValue(target, value);
            return target;
        }

        internal static void Send(Component component, string message, object value)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Declared);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        // The exception reaches the caller, which stops the rest of the frame or
                        // activation. Unity logs an exception from a message and goes on.
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        // Awake (once) and OnEnable, or OnDisable, through an object and its active children.
        internal static void Activate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (active && !component.awoken)
                {
                    component.awoken = true;
                    Send(component, "Awake", null);
                }
                if (component is Behaviour behaviour && behaviour.enabled)
                {
                    Send(component, active ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        private static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        public static void Frame()
        {
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            MonoBehaviour[] behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
            {
                Send(behaviour, "Update", null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                }
                else if (coroutine.frame < Time.frameCount && Time.time >= coroutine.resumeAt - 1e-4)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            SceneManagement.SceneManager.Progress();
        }

        public static void Run(float seconds)
        {
            do
            {
                Frame();
            }
            while ((seconds -= FrameLength) > 1e-4f);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene activeScene;
        private static AsyncOperation loading;

        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;
        public static Scene GetActiveScene() => activeScene;

        // Destroys the old scene's objects, builds the new one with messages held back, then
        // sends Awake and OnEnable to every active object.
        public static void LoadScene(string sceneName)
        {
            // An unregistered name throws here before anything is torn down, while Unity logs an
            // error.
            Action builder = builders[sceneName];
            foreach (GameObject root in activeScene.GetRootGameObjects().Where(g => g.activeSelf))
            {
                // Old objects get OnDisable only; Unity also sends OnDestroy.
                Engine.Activate(root, false);
            }
            foreach (GameObject gameObject in Engine.objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            loading = null;
            Engine.awake = false;
            // The load finishes inside this call. Unity completes LoadScene at the next frame, so
            // code after the call still runs in the old scene there.
            builder();
            activeScene = new Scene { name = sceneName };
            Engine.awake = true;
            foreach (GameObject root in activeScene.GetRootGameObjects().Where(g => g.activeSelf))
            {
                Engine.Activate(root, true);
            }
        }

        // Progress climbs to 0.9 over three frames, then the scene switches.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            loading = new AsyncOperation { sceneName = sceneName };
            return loading;
        }

        internal static void Progress()
        {
            if (loading != null && loading.progress >= 0.9f)
            {
                LoadScene(loading.sceneName);
            }
            else if (loading != null)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        // The host's click: it reaches the button only when the object is active, the button is
        // interactable and no CanvasGroup above it turns interaction or raycasts off.
        public bool Click()
        {
            bool reaches = gameObject.activeInHierarchy && interactable;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                reaches &= group == null || (group.interactable && group.blocksRaycasts);
            }
            if (reaches)
            {
                onClick.Invoke();
            }
            return reaches;
        }
    }
}
