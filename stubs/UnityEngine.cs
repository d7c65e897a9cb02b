// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't be had here: only the members that the game's scripts and the example call. It draws
// nothing and plays no sound; what plays is a state that can be read.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the prefab's components, with their values, into a new object of the scene
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                // Copies every field, private ones too, and shares arrays and other references
                // with the prefab's component; Unity copies only serialized fields and gives the
                // clone its own arrays.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = false;
                if (clone is MonoBehaviour script)
                    script.started = false;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            Scene.active.Wake(copy);
            return copy;
        }

        // The object leaves the scene at the end of the frame
        public static void Destroy(GameObject obj)
        {
            Scene.active.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        // A new object of the active scene
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool in_scene)
        {
            this.name = name;
            if (in_scene)
                Scene.active.objects.Add(this);
        }

        /// <summary>
        /// No Awake is called here; it runs at the next RunFrame, whereas Unity calls Awake inside
        /// AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// Only sets the flag: no Awake, OnEnable or OnDisable happens here, unlike Unity; a newly
        /// active object wakes at the next RunFrame.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // An active object of the scene with that name
        public static GameObject Find(string name)
        {
            foreach (GameObject obj in Scene.active.objects)
                if (obj.activeSelf && obj.name == name)
                    return obj;
            return null;
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void OnAwake()
        {
        }
    }

    // Scripts are called by method name, private methods too, as the engine does
    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal override void OnAwake()
        {
            Call("Awake");
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public Vector3 normalized
        {
            get
            {
                float length = (float)System.Math.Sqrt(x * x + y * y + z * z);
                return length > 1e-5f ? (1 / length) * this : zero;
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Keeps the angles; nothing here turns an object
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public Material material;
        public Bounds bounds;
    }

    // Plays until stopped: there are no clip lengths here
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // No particles are simulated: the system is alive while it plays
    public class ParticleSystem : Component
    {
        public bool loop;
        public float duration;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        float time;

        public void Play()
        {
            if (!isPlaying)
                time = 0;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// True only while playing, whereas Unity's IsAlive stays true after Stop until the emitted
        /// particles die.
        /// </summary>
        public bool IsAlive()
        {
            return isPlaying;
        }

        internal override void OnAwake()
        {
            if (playOnAwake)
                Play();
        }

        // A system that plays once stops after its duration
        internal void Step(float dt)
        {
            time += dt;
            if (!loop && time >= duration)
                isPlaying = false;
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    /// <summary>
    /// No gravity or drag: a body moves only by its velocity, unlike Unity's Rigidbody, which falls
    /// under gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + (1 / mass) * force;
        }
    }

    // A box of the given size about the object's position, in world axes
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Display
    {
        public static Display[] displays;
        public bool active { get; private set; }

        public Display(bool active = false)
        {
            this.active = active;
        }

        public void Activate()
        {
            active = true;
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene that the engine would load, and the engine's frame
    public class Scene
    {
        internal static Scene active;
        internal List<GameObject> objects = new List<GameObject>();
        internal List<GameObject> destroyed = new List<GameObject>();
        HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Objects are made in the newest scene, and the engine's state starts afresh
        public Scene()
        {
            active = this;
            Time.frameCount = 0;
            Display.displays = new Display[] { new Display(true) };
            Application.quitRequested = false;
            InputSystem.InputSystem.Reset();
        }

        // A prefab is not itself in the scene
        public GameObject CreatePrefab(string name)
        {
            return new GameObject(name, false);
        }

        public GameObject[] GetRootGameObjects()
        {
            return objects.ToArray();
        }

        // Awake, Start when due, FixedUpdate, the physics step, Update; active objects only
        public void RunFrame()
        {
            // Exactly one FixedUpdate per frame with a fixed 0.02 s step, whereas Unity runs
            // FixedUpdate as many times as the elapsed time requires.
            Begin();
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
                if (script.gameObject.activeSelf)
                    script.Call("FixedUpdate");
            Step(Time.fixedDeltaTime);
            Begin();
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
                if (script.gameObject.activeSelf)
                    script.Call("Update");

            foreach (GameObject obj in destroyed)
            {
                objects.Remove(obj);
                touching.RemoveWhere(pair => pair.Item1.gameObject == obj || pair.Item2.gameObject == obj);
            }
            destroyed.Clear();
            Time.frameCount++;
        }

        internal void Wake(GameObject obj)
        {
            if (!obj.activeSelf)
                return;
            foreach (Component component in obj.components.ToArray())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    component.OnAwake();
                }
            }
        }

        void Begin()
        {
            foreach (GameObject obj in objects.ToArray())
                Wake(obj);
            foreach (MonoBehaviour script in Active<MonoBehaviour>())
            {
                if (script.gameObject.activeSelf && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
        }

        List<T> Active<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in objects)
                if (obj.activeSelf)
                    foreach (Component component in obj.components)
                        if (component is T typed)
                            found.Add(typed);
            return found;
        }

        // Velocities move bodies; a collider on a body that comes to overlap another enters it
        void Step(float dt)
        {
            foreach (ParticleSystem particles in Active<ParticleSystem>())
                if (particles.isPlaying)
                    particles.Step(dt);
            foreach (Rigidbody body in Active<Rigidbody>())
                body.transform.position = body.transform.position + dt * body.velocity;

            List<Collider> colliders = Active<Collider>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        continue;
                    // Two non-trigger colliders pass through each other with no OnCollisionEnter,
                    // unlike Unity, which resolves the contact.
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    if (!a.Overlaps(b))
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (Component component in self.gameObject.components.ToArray())
                if (component is MonoBehaviour script)
                    script.Call("OnTriggerEnter", other);
        }
    }
}
