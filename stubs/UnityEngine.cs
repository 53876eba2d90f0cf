// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members the game's
// scripts call, plus Engine, the scene, frame loop and coroutines that the example host drives.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float s = MathF.Sin(angle * MathF.PI / 360f) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(angle * MathF.PI / 360f));
        }

        // Unity turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), with u the vector part of q.
            float cx = 2 * (q.y * v.z - q.z * v.y), cy = 2 * (q.z * v.x - q.x * v.z), cz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * cx + q.y * cz - q.z * cy,
                               v.y + q.w * cy + q.z * cx - q.x * cz,
                               v.z + q.w * cz + q.x * cy - q.y * cx);
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// A tag that no active object carries gives null here even if it was never defined; Unity
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        // Calls the method of that name, public or private, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received)
            {
                Console.WriteLine($"SendMessage {methodName} has no receiver!");
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The coroutine is tied to no script, so deactivating this object does not stop it as it
        /// would in Unity; only loading a level clears it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    /// <summary>
    /// No physics runs here: gravity and drag are only stored, so nothing falls or slows as under
    /// Unity's Rigidbody.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float drag;
    }

    public class RuntimeAnimatorController
    {
        public string name;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Any name is stored and an unset one reads false, whatever the controller; Unity only has
        /// the parameters its controller defines.
        /// </summary>
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public enum KeyCode { A, D, L, S, W }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        // The host holds and releases keys here.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Unity's default axes, without their smoothing.
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            _ => throw new ArgumentException($"Input Axis {axisName} is not setup."),
        };

        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static float frameTime;

        public static float time { get; internal set; }
        public static float deltaTime => frameTime * timeScale;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for one run; Unity saves PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Loads at once and runs Start before returning, where Unity loads the new scene in the
        /// next frame.
        /// </summary>
        public static void LoadLevel(int index) => Engine.Load(index);

        /// <summary>
        /// Only prints the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine($"OpenURL {url} (no store app here)");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Unity's player loop for the example host: the loaded scene's objects, Start, Update and the
    /// coroutines, which wait in scaled time.
    /// </summary>
    public static class Engine
    {
        public static Action<int> buildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator steps;
            public float until;
        }

        internal static void Load(int level)
        {
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = level;
            buildScene(level);
            // Start runs only here, once per load, for scripts enabled at that moment; Unity calls
            // it before a script's first Update, even for one enabled later.
            RunScripts("Start");
        }

        public static void Frame(float seconds)
        {
            Time.frameTime = seconds;
            Time.time += Time.deltaTime;
            RunScripts("Update");
            List<Routine> due = routines;
            routines = new List<Routine>();
            foreach (Routine routine in due)
            {
                if (Time.time < routine.until || Step(routine))
                {
                    routines.Add(routine);
                }
            }
        }

        static void RunScripts(string methodName)
        {
            foreach (MonoBehaviour script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (script.enabled && script.gameObject.activeSelf)
                {
                    Call(script, methodName, null);
                }
            }
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs a coroutine to its next yield; false when it has ended.
        static bool Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                return false;
            }
            routine.until = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        internal static bool Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            return true;
        }
    }
}
