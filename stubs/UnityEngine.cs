// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, plus what
// the start (example/) needs to play the engine's part: objects with a parent, finding one by name,
// running frames and setting the device's reachability. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal virtual bool destroyed { get { return false; } }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the current frame. This stub instead marks
        /// the object and its children destroyed at once, detaches it and removes it from Find.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
            obj.transform.parent = null;
            obj.destroy();
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return Object.alive(a) ? ReferenceEquals(a, b) : !Object.alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        private static bool alive(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> _all = new List<GameObject>();
        private List<Component> _components = new List<Component>();
        internal bool _isDestroyed;
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            GameObject._all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        internal override bool destroyed { get { return this._isDestroyed; } }

        /// <summary>
        /// Unlike the engine's, this finds inactive objects too, so that the start can show them.
        /// </summary>
        public static GameObject Find(string name)
        {
            return GameObject._all.FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// Unity calls Awake on a new component as it is added; this stub sends only OnEnable, and
        /// only when the object is active in the hierarchy.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            this._components.Add(component);
            if (component is MonoBehaviour behaviour && this.activeInHierarchy)
            {
                behaviour.send("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return this.GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return this._components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            bool wasActive = this.activeInHierarchy;
            this.activeSelf = value;
            if (wasActive != this.activeInHierarchy)
            {
                this.notify(value ? "OnEnable" : "OnDisable");
            }
        }

        private void notify(string message)
        {
            foreach (MonoBehaviour behaviour in this.GetComponents<MonoBehaviour>())
            {
                behaviour.send(message);
            }
            foreach (Transform child in this.transform.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.notify(message);
                }
            }
        }

        internal void destroy()
        {
            this._isDestroyed = true;
            GameObject._all.Remove(this);
            foreach (Transform child in this.transform.ToArray())
            {
                child.gameObject.destroy();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return this.gameObject.transform; } }

        internal override bool destroyed { get { return this.gameObject.destroyed; } }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Enumerating a transform gives its children, as in the engine.
    /// </summary>
    public class Transform : Component, IEnumerable<Transform>
    {
        private List<Transform> _children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return this._parent; }
            set
            {
                this._parent?._children.Remove(this);
                this._parent = value;
                value?._children.Add(this);
            }
        }

        public IEnumerator<Transform> GetEnumerator()
        {
            return this._children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        private bool _isStarted;
        private List<IEnumerator> _coroutines = new List<IEnumerator>();

        /// <summary>
        /// Runs the named method up to its first yield, then one step a frame.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            // Unity waits on what a coroutine yields, such as WaitForFixedUpdate. Here the yielded
            // value is ignored, and each running coroutine takes one step per frame, after Update.
            IEnumerator routine = (IEnumerator)this.send(methodName);
            if (routine.MoveNext())
            {
                this._coroutines.Add(routine);
            }
        }

        /// <summary>
        /// Calls the named method, private or public, where the script has it.
        /// </summary>
        internal object send(string message)
        {
            if (message == "OnDisable")
            {
                this._coroutines.Clear();
            }
            MethodInfo method = this.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, null);
        }

        internal void update()
        {
            if (!this._isStarted)
            {
                this._isStarted = true;
                this.send("Start");
            }
            this.send("Update");
            foreach (IEnumerator routine in this._coroutines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    this._coroutines.Remove(routine);
                }
            }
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

        public override string ToString()
        {
            return "(" + this.x + ", " + this.y + ", " + this.z + ")";
        }
    }

    public class WaitForFixedUpdate
    {
    }

    /// <summary>
    /// Time advances by a fixed step a frame.
    /// </summary>
    public static class Time
    {
        public static int frameCount;

        public static float deltaTime { get { return 0.02f; } }

        public static float time { get { return Time.frameCount * Time.deltaTime; } }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            Console.WriteLine("quit");
            Application.isPlaying = false;
        }
    }

    /// <summary>
    /// The engine's own loop, driven by the start: a new scene, and one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static void loadEmptyScene()
        {
            GameObject._all.ForEach(go => go._isDestroyed = true);
            GameObject._all.Clear();
            Time.frameCount = 0;
            Application.isPlaying = true;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static void runFrame()
        {
            Time.frameCount++;
            foreach (GameObject go in GameObject._all.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (go.activeInHierarchy)
                    {
                        behaviour.update();
                    }
                }
            }
        }
    }
}
