// Stand-in for the Unity engine (UnityEngine): Animator; plain: parameter values are kept and read back,
// Play/CrossFade set the current state's name; no animation runs (state lengths are 0).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        private int m_StateHash;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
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
        public void SetTrigger(string name) { }
        public void SetTrigger(int id) { }
        public void ResetTrigger(string name) { }
        public void ResetTrigger(int id) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_StateHash, speed); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(0, speed); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public bool IsInTransition(int layerIndex) { return false; }
        public bool HasState(int layerIndex, int stateID) { return false; }
        public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : 0f; }
        public void SetLayerWeight(int layerIndex, float weight) { }
        public int GetLayerIndex(string layerName) { return 0; }
        public string GetLayerName(int layerIndex) { return "Base Layer"; }

        public void Play(string stateName) { m_StateHash = Hash(stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        public void Play(int stateNameHash) { m_StateHash = stateNameHash; }
        public void Play(int stateNameHash, int layer) { m_StateHash = stateNameHash; }
        public void Play(int stateNameHash, int layer, float normalizedTime) { m_StateHash = stateNameHash; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void Rebind() { }
        public void Update(float deltaTime) { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
        public T GetBehaviour<T>() where T : StateMachineBehaviour { return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
    }

    public struct AnimatorStateInfo
    {
        private readonly int m_Hash;
        private readonly float m_Speed;

        internal AnimatorStateInfo(int hash, float speed) { m_Hash = hash; m_Speed = speed; }

        public int fullPathHash { get { return m_Hash; } }
        public int shortNameHash { get { return m_Hash; } }
        public int nameHash { get { return m_Hash; } }
        public int tagHash { get { return 0; } }
        public float normalizedTime { get { return 1f; } }
        public float length { get { return 0f; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get { return false; } }

        public bool IsName(string name) { return m_Hash != 0 && Animator.Hash(name) == m_Hash; }
        public bool IsTag(string tag) { return false; }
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

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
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
