// Stand-in for the Unity engine's scene objects (UnityEngine): GameObject, Component, MonoBehaviour,
// Transform and the plain components that the game's scripts use.
namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was) Awaken();
        }

        /// <summary>Play-on-awake sources in this object and its active children start playing.</summary>
        internal void Awaken()
        {
            if (!activeInHierarchy) return;
            var source = GetComponent<AudioSource>();
            if (source != null && source.playOnAwake) source.Play();
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Awaken();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        /// <summary>
        /// An undefined tag gives null here, as does a tag with no active object; Unity throws for
        /// an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method, private ones too, after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Unity's parent setter and its one-argument SetParent keep the world position; in this
        /// stub they keep the local one, so the world position follows the new parent.
        /// </summary>
        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>Keeps the local position, so a new child sits on its parent.</summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 1e-5f) rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>Degrees about the object's own axes.</summary>
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }

    public class AudioSource : Component
    {
        /// <summary>Plays when its object turns active, or when the scene loads with it active.</summary>
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Can not play a disabled audio source");
                return;
            }
            isPlaying = true;
            Engine.Sounds.Add(gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Light : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// No physics runs here: unlike Unity, nothing moves a body by gravity or forces.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>Placeholder art: a sprite is only its name.</summary>
    public class Sprite
    {
        public string name;
    }

    public static class Application
    {
        public static event Action quitting;
        public static int loadedLevel { get; internal set; } = -1;

        /// <summary>The load happens at the end of the frame, so the caller's next lines still run.</summary>
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevelAsync(int index) => LoadLevel(index);
        /// <summary>
        /// Only raises quitting; unlike Unity in a built player, the process does not end.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        /// <summary>
        /// Only logs the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Opening " + url);
    }
}
