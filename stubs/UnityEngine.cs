// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts and the example call, so that they build and run outside Unity. EngineHost does the
// player loop's part: the scene's objects, coroutines and a clock that does not wait real seconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();
        static float time;

        /// <summary>Starts a fresh scene: no object nor waiting coroutine is left from an earlier one.</summary>
        public static void NewScene()
        {
            foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
            waiting.Clear();
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSecondsRealtime wait = routine.Current as WaitForSecondsRealtime;
                waiting.Add(new KeyValuePair<float, IEnumerator>(time + (wait == null ? 0f : wait.waitTime), routine));
            }
        }

        /// <summary>Lets time pass until every waiting coroutine has ended, the earliest first.</summary>
        public static void PassTime()
        {
            while (waiting.Count > 0)
            {
                KeyValuePair<float, IEnumerator> next = waiting.OrderBy(w => w.Key).First();
                waiting.Remove(next);
                time = next.Key;
                Step(next.Value);
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();

        /// <summary>
        /// Unity keeps the target alive across scene loads. This stub does nothing, and it has no
        /// scene loading.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Unity destroys an object at the end of the current frame. This stub destroys it at once,
        /// so it compares equal to null on the very next line.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            EngineHost.objects.Remove(gameObject);
            foreach (Component c in gameObject.components) c.destroyed = true;
            foreach (Transform child in gameObject.transform.children.ToArray()) Destroy(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t && transform != null)
            {
                // A RectTransform takes the plain Transform's place, as it does in Unity.
                t.localPosition = transform.localPosition;
                t.SetParent(transform.parent);
                transform.SetParent(null);
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        /// <summary>Only active objects are found, as in Unity.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>Calls the method of that name, private ones included, on every MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // By default Unity logs an error when no component has the method. This stub passes
            // over such objects without a word.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Unlike Unity, no parent rotation or scale is applied: the world position is just the
            // sum of the local positions up the chain.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield; the rest waits for EngineHost.PassTime.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineHost.Step(routine);
            return new Coroutine();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    public class WaitForSecondsRealtime
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        /// <summary>Set by the host, as a pointer would move it.</summary>
        public static Vector3 mousePosition;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>The camera looks along z, one screen pixel to one world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Animator : Behaviour
    {
        /// <summary>The current state's length in seconds, set by the host.</summary>
        public float stateLength = 1f;
        /// <summary>
        /// The layer index is ignored and the length is whatever the host set, where Unity reports
        /// the state that the layer is actually in.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play() => Set(true, "plays");
        public void Pause() => Set(false, "pauses");
        public void Stop() => Set(false, "stops");

        void Set(bool playing, string what)
        {
            isPlaying = playing;
            // Unity's AudioSource writes nothing to the console. This stub prints one line per
            // Play, Pause or Stop and sets isPlaying at once.
            Debug.Log("sound: " + gameObject.name + " " + what + " " + clip.name);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Read from the machine's network state; the host may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } =
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;

        /// <summary>Sizes the image to its sprite in Unity; nothing is drawn here.</summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

// Present only so that the scripts' using lines resolve.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
