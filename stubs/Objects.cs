// Stand-in for the Unity engine (not Unity's code): objects, components and the built-in components
// that the game's scripts call, with Unity's names. The life cycle, coroutines, copies and frames
// are run by StandIn.Host. Fields marked [NonSerialized] are the engine's own state and are not
// copied by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        /// <summary>
        /// Finds only an .xml file and wraps its text as a TextAsset, where Unity loads an asset of
        /// any type under Resources by its path without extension; a missing file gives null in
        /// both.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original);
        public static void Destroy(Object obj) => Host.Destroy(obj);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual void FixedStep() { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                if (go != null) Host.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this, null);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name) : this(name, true) => Host.Attach(this, new Transform());

        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            if (component is RectTransform rect)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                var old = transform;
                rect.go = this;
                rect.localPosition = old.localPosition;
                rect.children = old.children;
                foreach (var child in rect.children) child.parentField = rect;
                components[0] = rect;
                if (old.parent != null) old.parent.children[old.parent.children.IndexOf(old)] = rect;
                rect.parentField = old.parent;
                return component;
            }
            Host.Attach(this, component);
            return component;
        }
    }

    /// <summary>Positions add up along the parents; rotation and scale do not carry to children.</summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent => parentField;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches only a direct child's own name, where Unity's Find also follows slash-separated
        /// paths down the hierarchy; a miss gives null in both.
        /// </summary>
        public Transform Find(string n) => children.Find(child => child.go.name == n);

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField == null ? value : value - parentField.position;
        }

        public void Rotate(Vector3 eulers)
        {
            var sum = eulerAngles + eulers;
            eulerAngles = new Vector3((sum.x + 360) % 360, (sum.y + 360) % 360, (sum.z + 360) % 360);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            Host.Refresh(go);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first Camera constructed becomes main and stays main, where Unity's Camera.main
        /// looks up the first enabled camera tagged MainCamera.
        /// </summary>
        public Camera() { main ??= this; }
        public static Camera main { get; private set; }
        // The screen maps to the world one to one.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are dropped; Unity's texture keeps them and holds pixels of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores the texture, rect and pivot and returns an empty sprite, where Unity builds the
        /// sprite from that part of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D { }
    public class Collision { }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays no sound: a clip counts as playing until its length has passed, unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float _volume = 1;
        [NonSerialized] double startedAt = double.NaN;

        public float volume
        {
            get => _volume;
            set => _volume = Math.Clamp(value, 0f, 1f);
        }

        public bool isPlaying => clip != null && !double.IsNaN(startedAt) && (loop || Time.now - startedAt < clip.length);
        public void Play() => startedAt = Time.now;
    }

    /// <summary>Plays no clips: it keeps the last state played and the parameters set.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] internal string state;
        [NonSerialized] internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Only the state name is kept; layer and normalizedTime are ignored.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    /// <summary>
    /// Forces are impulses on a body of mass 1; velocity moves it each fixed step; there is no
    /// collision detection.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, angularDrag;

        public void AddTorque(float torque, ForceMode2D mode) =>
            angularVelocity += torque * 180 / Mathf.PI;

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode)
        {
            var turn = transform.eulerAngles.z * Mathf.PI / 180;
            var force = new Vector2(relativeForce.x * (float)Math.Cos(turn) - relativeForce.y * (float)Math.Sin(turn),
                relativeForce.x * (float)Math.Sin(turn) + relativeForce.y * (float)Math.Cos(turn));
            velocity += force;
        }

        internal override void FixedStep()
        {
            transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
            transform.Rotate(new Vector3(0, 0, angularVelocity * Time.fixedDeltaTime));
            velocity *= 1 / (1 + drag * Time.fixedDeltaTime);
            angularVelocity /= 1 + angularDrag * Time.fixedDeltaTime;
        }
    }

    /// <summary>Relative forces act in world axes here: the bodies that use it do not turn.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += force;

        internal override void FixedStep() => transform.position += velocity * Time.fixedDeltaTime;
    }
}
