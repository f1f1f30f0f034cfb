// Stand-in for the Unity engine's player loop (UnityEngine): the frame loop, Invoke, script
// messages, scene loads and the sphere physics that the game's scripts rely on.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1 / 30f;
        /// <summary>What Debug.Log and print wrote, for the example to show and clear.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>The objects whose AudioSource started, for the example to show and clear.</summary>
        public static readonly List<string> Sounds = new List<string>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static int? pendingLoad;
        /// <summary>How many scene loads there have been.</summary>
        public static int Loads { get; private set; }

        public static void Run(float seconds)
        {
            for (int frames = (int)MathF.Round(seconds / Step); frames > 0; frames--) Frame();
        }

        public static void Frame()
        {
            // Every frame lasts a fixed 1/30 s times timeScale in this stub, unlike Unity, where
            // deltaTime follows the real frame time.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            for (bool started = true; started;)
            {
                started = false;
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                    if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = started = true;
                        Send(behaviour, "Start");
                    }
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            if (Time.deltaTime > 0)
                foreach (var animator in components.OfType<Animator>().ToArray())
                    if (animator.gameObject.activeInHierarchy) animator.Advance();
            var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray();
            invokes.RemoveAll(i => i.due <= Time.time);
            foreach (var invoke in due) Send(invoke.target, invoke.method);
            if (Time.deltaTime > 0) Physics.Step();
            if (pendingLoad is int index)
            {
                pendingLoad = null;
                Load(index);
            }
        }

        static void Load(int index)
        {
            if (index < 0 || index >= SceneManager.scenes.Count)
            {
                Debug.Log("Scene " + index + " is not in the build");
                return;
            }
            objects.Clear();
            components.Clear();
            invokes.Clear();
            Physics.touching.Clear();
            Application.loadedLevel = index;
            Loads++;
            SceneManager.scenes[index]();
            foreach (var root in objects.Where(o => o.transform.parent == null).ToArray()) root.Awaken();
        }

        /// <summary>Calls the named method of a script, private ones too, as Unity sends its messages.</summary>
        internal static void Send(MonoBehaviour target, string method, params object[] args)
        {
            // The match needs the exact number of parameters, unlike Unity, which also calls
            // OnCollisionEnter or OnTriggerEnter when they are declared with no parameter.
            var found = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (found != null) Safe(() => found.Invoke(target, args));
        }

        /// <summary>An exception in a script is logged and the frame goes on.</summary>
        public static void Safe(Action action)
        {
            try { action?.Invoke(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>A sphere collider.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        internal Vector3 lastPosition;

        public bool Touches(Collider other) => Vector3.Distance(transform.position, other.transform.position) <= radius + other.radius + 0.01f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Solid colliders that moved into another are put back to touching; new contacts are sent.</summary>
        internal static void Step()
        {
            var all = Engine.components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    // Any two solid colliders are pushed apart and get contact messages, unlike
                    // Unity, which needs a Rigidbody on at least one of them for collision and
                    // trigger messages.
                    if (!a.isTrigger && !b.isTrigger) Block(a, b);
                    if (!a.Touches(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Contact(a, b);
                }
            touching = now;
            foreach (var collider in all) collider.lastPosition = collider.transform.position;
        }

        static void Block(Collider a, Collider b)
        {
            var moved = Vector3.Distance(a.transform.position, a.lastPosition) > 0 ? a : b;
            var other = moved == a ? b : a;
            var apart = moved.transform.position - other.transform.position;
            if (apart.magnitude < a.radius + b.radius)
                moved.transform.position = other.transform.position + apart.normalized * (a.radius + b.radius);
        }

        static void Contact(Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a.gameObject, b, trigger);
            Send(b.gameObject, a, trigger);
        }

        static void Send(GameObject to, Collider other, bool trigger)
        {
            foreach (var script in to.components.OfType<MonoBehaviour>().ToArray())
                if (trigger) Engine.Send(script, "OnTriggerEnter", other);
                else Engine.Send(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }

        /// <summary>A strike makes a new contact with each collider the object touches.</summary>
        internal static void Strike(GameObject striker)
        {
            foreach (var (a, b) in touching.ToArray())
                if (a.gameObject == striker || b.gameObject == striker) Contact(a, b);
        }
    }
}
