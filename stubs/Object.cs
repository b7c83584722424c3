// Stand-in for the Unity engine (UnityEngine): its objects, GameObjects, components and scripts,
// with only the members that the game's scripts and the start call. It is not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>
        /// Clones the object with copies of its components into the scene; the clone keeps the
        /// original's active state, and wakes now if active. Rotation is not modelled.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, active = false };
            clone.components.Clear();
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awake = behaviour.started = false;
                }
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.position = position;
            clone.SetActive(original.activeSelf);
            return clone;
        }

        /// <summary>
        /// Takes effect at the end of the frame; until then the object still works.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        readonly bool prefab;

        /// <summary>
        /// A prefab is an asset outside the scene: never updated nor found, only instantiated.
        /// </summary>
        public GameObject(string name = "GameObject", bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf => active;

        bool Live => active && !prefab && !destroyed && !Engine.loading;

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A script added to an active object in the scene wakes at once (Awake, OnEnable).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (Live && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// The stand-in has no hierarchy, so only the object itself is searched.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        /// <summary>
        /// Activating wakes the scripts (Awake the first time, then OnEnable); deactivating sends
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (prefab || Engine.loading)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else if (behaviour.awake)
                {
                    behaviour.Send("OnDisable");
                }
            }
        }

        internal void Wake() => components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Wake());

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation) => position += translation;
    }

    /// <summary>
    /// Base of the game's scripts; the engine calls their private message methods by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        /// <summary>
        /// Runs the routine to its first yield now; the engine resumes it each frame after Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }
}
