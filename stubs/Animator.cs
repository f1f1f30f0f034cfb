// Stand-in for the Unity engine's Animator (UnityEngine): parameters, and the part of an animator
// controller that the game's scripts rely on, as states that the example adds.
namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorState
    {
        public string name, trigger, next;
        /// <summary>The controller's condition: while this bool is set the state is not entered, and is left.</summary>
        public string unless;
        public float length = 1;
        /// <summary>A final state is never left by time; a striking one touches what the object touches.</summary>
        public bool final, strikes;
        public StateMachineBehaviour[] behaviours = { };
        /// <summary>Animation events: script methods called when the state starts.</summary>
        public string[] events = { };
    }

    public class Animator : Component
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public AnimatorState current { get; private set; }
        string queued;
        float elapsed;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        /// <summary>A trigger stays set until a state takes it.</summary>
        public void SetTrigger(string name) => triggers.Add(name);
        /// <summary>The named state starts at the next advance once no state plays.</summary>
        public void Play(string stateName) => queued = stateName;

        bool Blocked(AnimatorState state) => state.unless != null && GetBool(state.unless);

        internal void Advance()
        {
            if (current != null)
            {
                elapsed += Time.deltaTime;
                if (!Blocked(current) && (current.final || elapsed < current.length)) return;
                var ended = current;
                current = null;
                foreach (var behaviour in ended.behaviours) Engine.Safe(() => behaviour.OnStateExit(this, new AnimatorStateInfo(), 0));
                queued = ended.next;
            }
            var state = states.Find(s => s.name == queued && !Blocked(s))
                ?? states.Find(s => s.trigger != null && triggers.Contains(s.trigger) && !Blocked(s));
            queued = null;
            if (state == null) return;
            triggers.Remove(state.trigger ?? "");
            current = state;
            elapsed = 0;
            foreach (var behaviour in state.behaviours) Engine.Safe(() => behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0));
            foreach (var method in state.events)
                foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(script, method);
            if (state.strikes) Physics.Strike(gameObject);
        }
    }
}
