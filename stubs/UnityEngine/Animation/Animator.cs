// Stand-in for the Unity engine (UnityEngine): Animator; parameter values are kept and read back,
// Play/CrossFade set the current state's name. Without a controller no animation runs (state lengths are 0).
// With a controller (a plain description, see RuntimeAnimatorController) it plays with the frames: the current
// state's time advances by deltaTime * speed and the first transition whose condition holds moves to its state.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Everything runs on one base layer, and states change at once: CrossFade acts as Play and
    /// drops its duration, the layer and normalizedTime arguments are ignored, and IsInTransition
    /// is always false, whereas Unity blends between states and starts at the given time.
    /// Parameters are stored by name hash with no check against the controller, so reading one
    /// never set gives 0 or false where Unity warns that it does not exist.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private int m_StateHash;
        private readonly HashSet<int> m_Triggers = new HashSet<int>();
        private RuntimeAnimatorController m_Controller;
        [System.NonSerialized] private int m_State = -1;     // as in Unity, a copy starts in the default state
        [System.NonSerialized] private float m_StateTime;
        private static readonly List<Animator> s_Enabled = new List<Animator>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; m_State = -1; }
        }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public int layerCount { get { return 1; } }
        public bool isInitialized { get { return true; } }
        public bool hasBoundPlayables { get { return false; } }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool logWarnings { get; set; } = true;
        /// <summary>
        /// Always empty, with parameterCount 0, while Unity lists the controller's parameters.
        /// </summary>
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }
        public int parameterCount { get { return 0; } }

        public static int StringToHash(string name) { return name == null ? 0 : Hash(name); }

        internal static int Hash(string s)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in s) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void SetFloat(string name, float value) { m_Floats[Hash(name)] = value; }
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity eases it toward
        /// the target over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
        public float GetFloat(string name) { return GetFloat(Hash(name)); }
        public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[Hash(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(Hash(name)); }
        public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[Hash(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(Hash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        public void SetTrigger(string name) { m_Triggers.Add(Hash(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
        public void ResetTrigger(string name) { m_Triggers.Remove(Hash(name)); }
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            RuntimeAnimatorController.State s = Current();
            if (s == null) return new AnimatorStateInfo(m_StateHash, speed);
            return new AnimatorStateInfo(Hash(s.name), s.tag.Length > 0 ? Hash(s.tag) : 0, s.length > 0f ? m_StateTime / s.length : 1f, s.length, speed);
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(0, speed); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public bool IsInTransition(int layerIndex) { return false; }
        /// <summary>
        /// Always false, while Unity gives true for a state that exists on that layer.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) { return false; }
        public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : 0f; }
        public void SetLayerWeight(int layerIndex, float weight) { }
        public int GetLayerIndex(string layerName) { return 0; }
        public string GetLayerName(int layerIndex) { return "Base Layer"; }

        public void Play(string stateName) { Play(Hash(stateName)); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void Play(int stateNameHash)
        {
            m_StateHash = stateNameHash;
            if (m_Controller == null) return;
            for (int i = 0; i < m_Controller.m_States.Count; i++)
                if (Hash(m_Controller.m_States[i].name) == stateNameHash) Enter(i);
        }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(stateNameHash); }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        /// <summary>
        /// Does nothing here; Unity rebinds the animated properties.
        /// </summary>
        public void Rebind() { }
        public void Update(float deltaTime)
        {
            RuntimeAnimatorController.State s = Current();
            if (s == null) return;
            m_StateTime += deltaTime * speed;
            foreach (JObject t in m_Controller.m_Transitions)
            {
                string from = (string)t["from"];
                if (from != s.name && (from != "Any" || (string)t["to"] == s.name) || !Holds(t, s)) continue;
                if (t["trigger"] != null) m_Triggers.Remove(Hash((string)t["trigger"]));
                Enter(m_Controller.m_States.FindIndex(x => x.name == (string)t["to"]));
                return;
            }
        }

        private bool Holds(JObject t, RuntimeAnimatorController.State s)
        {
            if (t["trigger"] != null) return m_Triggers.Contains(Hash((string)t["trigger"]));
            if (t["bool"] != null) return GetBool((string)t["bool"]) == ((bool?)t["value"] ?? true);
            if (t["float"] != null) return (t["greater"] == null || GetFloat((string)t["float"]) > (float)t["greater"]) && (t["less"] == null || GetFloat((string)t["float"]) < (float)t["less"]);
            return m_StateTime >= s.length;
        }

        private RuntimeAnimatorController.State Current()
        {
            if (m_Controller == null || m_Controller.m_States.Count == 0) return null;
            if (m_State < 0) Enter(0);
            return m_Controller.m_States[m_State];
        }

        private void Enter(int state)
        {
            if (state < 0) return;
            m_State = state;
            m_StateTime = 0f;
            m_StateHash = Hash(m_Controller.m_States[state].name);
        }

        // The frame driver advances each enabled Animator after the scripts' Update, as Unity does.
        internal static void UpdateAll()
        {
            foreach (Animator a in s_Enabled.ToArray())
                if (a && a.m_Controller != null) a.Update(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        private void OnEnable() { s_Enabled.Add(this); }

        // As Unity does, a disabled Animator starts again from the default state with its parameters reset.
        private void OnDisable()
        {
            s_Enabled.Remove(this);
            if (m_Controller == null || keepAnimatorControllerStateOnDisable) return;
            m_State = -1;
            m_Triggers.Clear();
            m_Bools.Clear();
            m_Floats.Clear();
            m_Ints.Clear();
        }
        public void StartPlayback() { }
        public void StopPlayback() { }
        /// <summary>
        /// Always null, while Unity returns the bone's Transform for a humanoid avatar.
        /// </summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
    }

    public struct AnimatorStateInfo
    {
        private readonly int m_Hash;
        private readonly int m_TagHash;
        private readonly float m_NormalizedTime;
        private readonly float m_Length;
        private readonly float m_Speed;

        internal AnimatorStateInfo(int hash, float speed) : this(hash, 0, 1f, 0f, speed) { }

        internal AnimatorStateInfo(int hash, int tagHash, float normalizedTime, float length, float speed)
        {
            m_Hash = hash;
            m_TagHash = tagHash;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
        }

        /// <summary>
        /// fullPathHash is the bare state name's hash, the same as shortNameHash, while Unity's
        /// full path includes the layer name.
        /// </summary>
        public int fullPathHash { get { return m_Hash; } }
        public int shortNameHash { get { return m_Hash; } }
        public int nameHash { get { return m_Hash; } }
        public int tagHash { get { return m_TagHash; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        /// <summary>
        /// Always false, while Unity reports whether the state's motion loops.
        /// </summary>
        public bool loop { get { return false; } }

        /// <summary>
        /// Only the bare state name matches; Unity also accepts the layer-qualified full path.
        /// </summary>
        public bool IsName(string name) { return m_Hash != 0 && Animator.Hash(name) == m_Hash; }
        public bool IsTag(string tag) { return m_TagHash != 0 && Animator.Hash(tag) == m_TagHash; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get { return null; } }
        public float weight { get { return 0f; } }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash { get { return Animator.Hash(name ?? ""); } }
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1,
        CullCompletely = 2,
        BasedOnRenderers = 1
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    public enum HumanBodyBones
    {
        Hips = 0,
        Head = 10,
        LeftHand = 17,
        RightHand = 18
    }

    // Stand-in: a plain description of a controller, read by Resources from <Path>.asset.json:
    // { "states": [ {"name": "Idle", "tag": "", "length": 0}, ... ],      (the first state is the default)
    //   "transitions": [ {"from": "Idle" or "Any", "to": "Open", "trigger": "Open"},   (a trigger is consumed)
    //                    {"bool": "Victory", "value": true}, {"float": "Speed", "greater": 0.1, "less": 1},
    //                    or no condition: when "from" has played its length ] }
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<State> m_States = new List<State>();
        internal readonly List<JObject> m_Transitions = new List<JObject>();

        public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }

        internal static RuntimeAnimatorController Read(string json, string name)
        {
            JObject o = JObject.Parse(json);
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name };
            foreach (JToken s in (o["states"] as JArray) ?? new JArray())
                c.m_States.Add(new State { name = (string)s["name"], tag = (string)s["tag"] ?? "", length = (float?)s["length"] ?? 0f });
            foreach (JToken t in (o["transitions"] as JArray) ?? new JArray()) c.m_Transitions.Add((JObject)t);
            return c;
        }

        internal sealed class State
        {
            internal string name;
            internal string tag;
            internal float length;
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name] { get { return null; } set { } }
        public AnimationClip this[AnimationClip clip] { get { return null; } set { } }
    }

    public class Avatar : Object
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, Experimental.Director.AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, Experimental.Director.AnimatorControllerPlayable controller) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, Experimental.Director.AnimatorControllerPlayable controller) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }
}
