/*
 * Stand-in for Unity's UnityEngine, which is an engine and is not to be had here: the objects,
 * components and helpers that the game's scripts and the host call, behaving as Unity does for
 * what the game relies on. The frame loop and scene loading are in engine.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original) => engine.clone(original, true);
        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => engine.to_destroy.Add(obj);
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was_active = activeInHierarchy;
            activeSelf = value;
            if (!was_active && activeInHierarchy)
            {
                engine.wake(this, true);
            }
        }

        // Components added while a scene is built wake with the scene.
        public T AddComponent<T>() where T : Component, new()
        {
            // Adding a component never calls Awake or OnEnable here, unlike Unity, which calls
            // them at once on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component copy_to(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            target.components.Add(copy);
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs to the first yield at once; the rest runs on the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine) => engine.start_coroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => engine.coroutines.Remove(routine);
        public void StopAllCoroutines() => engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // The objects that the game places are roots, where world and local positions are one.
        public Vector3 position { get => localPosition; set => localPosition = value; }

        public void SetParent(Transform new_parent)
        {
            parent?.children.Remove(this);
            parent = new_parent;
            new_parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        /// <summary>
        /// Each component prints in full, as in (0, 20.5, -10); Unity rounds every component to a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        /// <summary>
        /// Only Default and UI are known; Unity's other built-in layers, such as Water, give -1
        /// here.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class AudioSource : Behaviour
    {
        // The speaker's stand-in: the clip's name is printed.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("♪ " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public static class Input
    {
        internal static bool mouse_down;
        public static string inputString { get; internal set; } = "";
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse_down;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        // max is exclusive.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resume_frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    public class CreateAssetMenuAttribute : Attribute { }
    public class MultilineAttribute : Attribute { }

    public static class Resources
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        // Reads Resources/<path>.json beside the program into a new asset's public fields (a sprite
        // is {"name": ...}), then calls its OnEnable, as Unity does when it loads an asset.
        public static T Load<T>(string path) where T : Object
        {
            // A missing file throws FileNotFoundException here, where Unity returns null; the JSON
            // also fills only public fields, not private [SerializeField] ones as Unity does.
            var asset = JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")), options);
            engine.call(asset, "OnEnable");
            return asset;
        }
    }
}
