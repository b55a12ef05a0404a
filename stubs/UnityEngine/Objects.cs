// Stand-in for the Unity engine: objects, components and behaviours, and the frame loop that runs them.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// False for null and for destroyed objects, as `if (obj)` reads in the scripts.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Clones the object with its components, fields copied, into the scene, then wakes its behaviours.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copy = (GameObject)original.MemberwiseClone();
            copy.components = original.components.Select(c => c.Copy(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.objects.Add(copy);
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>()) {
                behaviour.started = false;
                Engine.Send(behaviour, "Awake");
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) {
            Engine.After(t, null, () => Engine.Remove(obj));
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public bool active = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only sets the flag, unlike Unity, which also sends OnEnable or OnDisable to
        /// the object's behaviours.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour && Engine.objects.Contains(this) && activeInHierarchy) Engine.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner) {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            // In this stub a world position is just the parent's position plus the offset, unlike
            // Unity, which also applies the parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            var stays = position;
            parent = newParent;
            if (worldPositionStays) position = stays;
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public void Invoke(string methodName, float time) {
            Engine.After(time, this, () => Engine.Send(this, methodName), methodName);
        }

        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);

        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(this, routine);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// In this stub a coroutine that yields this resumes on the next frame, unlike Unity, which
    /// resumes it at the end of the same frame.
    /// </summary>
    public class WaitForEndOfFrame {
    }

    public static class Debug {
        public static void Log(object message) => Engine.Print(message.ToString());

        /// <summary>
        /// Draws nothing in this stub; in Unity it shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {
        }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    /// <summary>
    /// The host's side: the scene, the log and the frame loop. One Step is one fixed frame of 0.02 s.
    /// </summary>
    public static class Engine {
        public const float deltaTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        static readonly List<(double due, MonoBehaviour owner, Action call, string name)> timers = new List<(double, MonoBehaviour, Action, string)>();
        static int frame;
        static double time => frame * (double)deltaTime;

        public static void Print(string line) {
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Destroys every object and drops every pending call, the log and the keys held.
        /// </summary>
        public static void Clear() {
            foreach (var o in objects.ToList()) Remove(o);
            timers.Clear();
            log.Clear();
            held = new HashSet<KeyCode>();
        }

        /// <summary>
        /// Keeps the object out of the scene, for Instantiate to clone.
        /// </summary>
        public static GameObject Prefab(GameObject original) {
            objects.Remove(original);
            return original;
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Step(params KeyCode[] keys) {
            frame++;
            last = held;
            held = new HashSet<KeyCode>(keys);
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.started)) {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "FixedUpdate");
            Physics2D.Step();
            foreach (var behaviour in Active<MonoBehaviour>()) Send(behaviour, "Update");
            var due = timers.FindAll(t => t.due <= time + 0.001f);
            timers.RemoveAll(due.Contains);
            foreach (var (_, owner, call, _) in due) {
                if (owner == null || owner) call();
            }
        }

        internal static void After(float delay, MonoBehaviour owner, Action call, string name = null) => timers.Add((time + delay, owner, call, name));

        internal static void Cancel(MonoBehaviour owner, string name) => timers.RemoveAll(t => t.owner == owner && t.name == name);

        /// <summary>
        /// Runs the coroutine to its next yield: a WaitForSeconds resumes it by time, anything else next frame.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) After(routine.Current is WaitForSeconds wait ? wait.seconds : deltaTime, owner, () => Resume(owner, routine));
        }

        /// <summary>
        /// Calls the message by name, private methods included, where the component has it.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args) {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Sends the message to each behaviour of the object, unless it is destroyed (a scene loaded since).
        /// </summary>
        internal static void SendToBehaviours(GameObject target, string message, object arg) {
            if (target.destroyed) return;
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, arg);
        }

        internal static void Remove(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject go) {
                objects.Remove(go);
                foreach (var component in go.components) component.destroyed = true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// This stub empties the scene at once and loads no objects, unlike Unity, which loads the
        /// scene's objects and does so after the current frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            Engine.Clear();
            Application.loadedLevel = sceneBuildIndex;
            Engine.Print("level " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Rendering {
    // ExampleWheelController names this namespace in a using and calls nothing in it.
    public static class GraphicsSettings {
    }
}
