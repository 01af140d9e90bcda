// Stand-in of the Unity engine's object model and player loop: the live objects of the loaded
// scene, their components, and one host-side call, Engine.Frame, that runs a frame of the scripts.
// No physics, rendering or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Only this object is copied. Its children are not, unlike Unity, which clones the
            // whole hierarchy. The clone's behaviours get Awake at the next Engine.Frame, not
            // during Instantiate as in Unity.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }

        // The object or material goes at the end of the frame in which t seconds of game time have
        // passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            // Destroying a component only takes it off this queue at that frame's end. It stays
            // attached and keeps running, unlike Unity, which removes it.
            Engine.destroys[obj] = Time.time + t;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, unlike Unity.
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive objects are included, unlike Unity's default, which skips them.
            return Engine.objects.Where(o => o.IsUnder(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame, whereas Unity calls it inside AddComponent on
            // an active object.
            return (T)Attach(new T());
        }

        public Component AddComponent(Type componentType)
        {
            return Attach((Component)Activator.CreateInstance(componentType));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        internal bool IsUnder(Transform root)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        // Calls the named method, private ones included, on each behaviour of the object.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            primitive.AddComponent<Collider>();
            primitive.AddComponent<Renderer>();
            return primitive;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// Parent only feeds activeInHierarchy and the child lookups. A child's position does not
        /// follow its parent, unlike Unity.
        /// </summary>
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
            return new Coroutine();
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects and the frame that runs their scripts.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        // The materials the scripts made and have not destroyed.
        public static readonly List<Material> materials = new List<Material>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        private static int frame;

        /// <summary>
        /// Runs count frames: Awake and Start where due, FixedUpdate (not while paused), Update,
        /// due Invoke calls, coroutine steps and Destroys, then a requested scene load.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                frame++;
                Time.time += Time.deltaTime * Time.timeScale;
                foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled))
                {
                    b.started = true;
                    b.Call("Start");
                }
                // FixedUpdate runs once per frame while time runs, not in fixedDeltaTime steps as
                // in Unity, so its count never depends on deltaTime.
                if (Time.timeScale > 0)
                {
                    Live().ForEach(b => b.Call("FixedUpdate"));
                }
                Live().ForEach(b => b.Call("Update"));
                foreach (var call in invokes.Where(c => Time.time >= c.due).ToList())
                {
                    invokes.Remove(call);
                    if (behaviours.Contains(call.owner))
                    {
                        call.owner.Call(call.method);
                    }
                }
                foreach (var step in routines.Where(r => r.frame < frame && Time.time >= r.due).ToList())
                {
                    routines.Remove(step);
                    if (behaviours.Contains(step.owner))
                    {
                        Step(step.owner, step.routine);
                    }
                }
                foreach (Object gone in destroys.Where(d => Time.time >= d.Value).Select(d => d.Key).ToList())
                {
                    destroys.Remove(gone);
                    materials.Remove(gone as Material);
                    objects.RemoveAll(o => gone is GameObject g && o.IsUnder(g.transform));
                }
                if (SceneManager.loading >= 0)
                {
                    objects.Clear();
                    destroys.Clear();
                    SceneManager.active = SceneManager.loading;
                    SceneManager.loading = -1;
                }
                behaviours.RemoveAll(b => !objects.Contains(b.gameObject));
                Input.down = Input.up = false;
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), frame));
            }
        }

        private static List<MonoBehaviour> Live()
        {
            return behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        /// <summary>
        /// A fresh start: no objects, time 0 and running, no input, no saved data, nothing recorded.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
            materials.Clear();
            routines.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
            Input.down = Input.up = false;
            PlayerPrefs.DeleteAll();
            Application.openedURLs.Clear();
            Debug.logs.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            SceneManager.active = 0;
            SceneManager.loading = -1;
            Advertisement.Reset();
            UnityPurchasing.storeTakesPayment = false;
        }
    }
}
