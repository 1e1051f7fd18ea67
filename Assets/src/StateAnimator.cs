/*
 * Wraps a Unity Animator for a networked object. On the owner, each parameter change is applied to
 * the animator. When the value differs from the last one seen, it is also recorded into a
 * StateAnimatorState that callers read with GetState and discard with FlushStateChanges. Other
 * peers are refused by the public setters; instead they queue received states with SetRemoteState
 * and replay them through ProcessRemoteState, which feeds values into the same internal setters.
 * Coroutine helpers poll the animator's first layer to wait for a state to change or end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Action = System.Action;
using TorlaNex.RocketBoy.Contracts;

using UnityEngine;
using Debugger = UnityConsole;
using Hash128 = System.UInt64;


public class StateAnimator : NetServiceCachedMonoBehaviour {

    #region Static Public Members (19) 

    /// <summary>
    /// Parameter ids shared with subclasses and the network state; each is the Animator hash of the
    /// parameter name.
    /// </summary>
    public static readonly int Moving               = Animator.StringToHash("Moving");
    public static readonly int Death                = Animator.StringToHash("Die");
    public static readonly int Ability              = Animator.StringToHash("Ability");
    public static readonly int AbilityIndex         = Animator.StringToHash("AbilityIndex");
    public static readonly int AbilityAnimIndex     = Animator.StringToHash("AbilityAnimIndex");
    public static readonly int Revive               = Animator.StringToHash("Revive");
    public static readonly int Headquarters         = Animator.StringToHash("Headquarters");
    public static readonly int Intro                = Animator.StringToHash("Intro");
    public static readonly int Hit                  = Animator.StringToHash("Hit");
    public static readonly int Dodge                = Animator.StringToHash("Dodge");
    public static readonly int Stun                 = Animator.StringToHash("Stun");
    public static readonly int Interact             = Animator.StringToHash("Interact");
    public static readonly int MoveDirection        = Animator.StringToHash("MoveDirection");
    public static readonly int AnimationOverride    = Animator.StringToHash("AnimationOverride");
    public static readonly int Victory              = Animator.StringToHash("Victory");


    public const int StrafeDirection_Forward    = 0;
    public const int StrafeDirection_Back       = 1;
    public const int StrafeDirection_Left       = 2;
    public const int StrafeDirection_Right      = 3;

    #endregion Static Public Members 

    #region Fields (2) 

    /// <summary>
    /// Parallel to parameterTypes and indexValueMap: entry i of each describes the same parameter,
    /// so all three must keep the same order and the same length of 15.
    /// </summary>
    private static int[] indexMap = new int[]
        {
            Moving,
            Death,
            Ability,
            AbilityIndex,
            AbilityAnimIndex,
            Revive,
            Headquarters,
            Intro,
            Hit,
            Dodge,
            Stun,
            Interact,
            MoveDirection,
            AnimationOverride,
            Victory
        };

    /// <summary>
    /// Gives the type of each indexMap entry, which decides how a received value is applied; for
    /// example index 12, MoveDirection, is Float.
    /// </summary>
    private static AnimatorControllerParameterType[] parameterTypes = new AnimatorControllerParameterType[] {
        AnimatorControllerParameterType.Bool,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Int,
        AnimatorControllerParameterType.Int,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Bool,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Bool,
        AnimatorControllerParameterType.Trigger,
        AnimatorControllerParameterType.Float,
        AnimatorControllerParameterType.Int,
        AnimatorControllerParameterType.Bool
    };

    #endregion Fields 

    #region Properties (1) 

    [HideInInspector]
    public Animator currentAnimator {
        // An override animator takes precedence. The Unity bool test also falls back to animator
        // once the override has been destroyed.
        get {
            if (overrideAnimator)
                return overrideAnimator;

            return animator;
        }
    }

    #endregion Properties 

    #region Internals (10) 

    protected Animator overrideAnimator;
    protected Animator animator;
    public bool hasDeathAnim= true;

    protected bool setup= false;
    protected bool wasDead= false;
    /// <summary>
    /// Stays true from a Hit trigger until that trigger is reset, so Moving, Ability and Revive can
    /// clear a pending hit.
    /// </summary>
    protected bool hitWasSet;

    /// <summary>
    /// Holds the last value set for each indexMap parameter and is used to skip recording repeats.
    /// </summary>
    protected float[] indexValueMap;

    /// <summary>
    /// Holds the changes recorded by the owner since the last FlushStateChanges.
    /// </summary>
    protected StateAnimatorState recordedState= new StateAnimatorState();
    protected Queue<StateAnimatorState> recievedStates= new Queue<StateAnimatorState>();
    /// <summary>
    /// The state being replayed across several ProcessRemoteState calls, or null when there is
    /// none.
    /// </summary>
    protected StateAnimatorState processingRemoteState= null;
    #endregion Internals 

    #region Unity Methods (2) 

    protected virtual void OnEnable() {
        SetupAnimators();

        // Starting at float.MinValue makes the first value set for any parameter count as a
        // change, so that value is always recorded.
        indexValueMap= AllocatedArray<float>.Get(indexMap.Length);
        for (int i= 0; i < indexValueMap.Length; i++)
            indexValueMap[i]= float.MinValue;
    }

    protected virtual void OnDisable() {
        // Clearing setup lets the next OnEnable search for the animator again.
        AllocatedArray<float>.Return(indexValueMap);
        indexValueMap= null;

        setup= false;
        wasDead= false;
        animator= null;
        overrideAnimator= null;
    }

    #endregion Unity Methods 

    #region Public Methods 

    public virtual void SetupAnimators() {
        if (setup)
            return;

        // Searches the children only when neither animator nor override is present. If nothing is
        // found, setup stays false and each setter retries.
        if (currentAnimator == null) {
            animator= mGameObject.GetComponentInChildren<Animator>();
            if (currentAnimator == null) {
                return;
            }

            // The forwarder is added to the animator's own GameObject, which may be a child rather
            // than this object.
            currentAnimator.gameObject.GetOrAdd<AnimationEventForwarder>();
            currentAnimator.logWarnings= false;
        }

        setup= true;
    }

    public virtual void ShakeCamera(float intensity) {
        float distance= Vector3.Distance(transform.position, GameCamera.Instance.mTransform.position);
        // Intensity fades linearly with distance. With shakeFalloff 20 and a distance of 5, the
        // factor is 1 - 0.25 = 0.75; at 20 or beyond it is 0.
        GameCamera.Shake(intensity * (1 - Mathf.Clamp01(distance/GameCamera.Instance.shakeFalloff)), 0.25f);
    }

    public virtual void Pause() {
    }

    #region Game State Animation

    public virtual void SetBool(int name, bool value) {
        SetupAnimators();

        // Only the owner drives parameters directly; remote peers change them through
        // ProcessRemoteState.
        if (!setup || !mNetworkView.isOwner)
            return;

        SetBoolInternal(name, value);
    }

    public virtual void SetFloat(int name, float value) {
        SetupAnimators();

        if (!setup || !mNetworkView.isOwner)
            return;

        SetFloatInternal(name, value);
    }

    public virtual void SetInteger(int name, int value) {
        SetupAnimators();

        if (!setup || !mNetworkView.isOwner)
            return;

        SetIntegerInternal(name, value);
    }

    public virtual void SetTrigger(int name) {
        SetupAnimators();

        if (!setup || !mNetworkView.isOwner)
            return;

        SetTriggerInternal(name);
    }

    public virtual void SetTrigger(string name) {
        SetTrigger(Animator.StringToHash(name));
    }

    public virtual void ResetTrigger(int name) {
        SetupAnimators();

        if (!setup || !currentAnimator)
            return;

        if (!mNetworkView.isOwner)
            return;

        ResetTriggerInternal(name);
    }

    protected virtual void SetBoolInternal(int name, bool value) {
        if (mNetworkView.isOwner) {
            // Starting to move cancels a pending Hit trigger so the hit reaction does not fire
            // late.
            if (name == Moving && value && hitWasSet)
                ResetTrigger(Hit);

            // Bools are stored as 1 or 0. A repeat of the same value still reaches the animator
            // but is not recorded.
            if (SetIndexValue(name, value ? 1 : 0)) {
                recordedState.RecordValueChange(name, value);
            }
        }

        currentAnimator.SetBool(name, value);
    }

    protected virtual void SetFloatInternal(int name, float value) {
        if (mNetworkView.isOwner && SetIndexValue(name, value)) {
            recordedState.RecordValueChange(name, value);
        }

        currentAnimator.SetFloat(name, value);
    }

    protected virtual void SetIntegerInternal(int name, int value) {
        if (mNetworkView.isOwner && SetIndexValue(name, value))
            recordedState.RecordValueChange(name, value);

        currentAnimator.SetInteger(name, value);
    }

    /// <summary>
    /// Triggers are recorded every time with no repeat check, since each firing is an event.
    /// </summary>
    protected virtual void SetTriggerInternal(int name) {
        if (mNetworkView.isOwner) {
            // Revive clears Death and Hit, Ability clears Hit, and Death forces AnimationOverride
            // to 0.
            if (name == Revive) {
                ResetTrigger(Death);
                ResetTrigger(Hit);
            }
            else if (name == Ability) {
                ResetTrigger(Hit);
            }
            else if (name == Hit) {
                hitWasSet= true;
                // Hit resets itself about 0.1 s later if the animator still exists. That reset
                // also records false and clears hitWasSet.
                ThreadedDelegate.ExecuteDelayed(0.1f, delegate () {
                    if (currentAnimator)
                        ResetTriggerInternal(name);
                });
            }
            else if (name == Death) {
                SetInteger(AnimationOverride, 0);
            }
            recordedState.RecordValueChange(name, true);
        }

        currentAnimator.SetTrigger(name);
    }

    protected virtual void ResetTriggerInternal(int name) {
        if (mNetworkView.isOwner) {
            // A reset is recorded as false so that remote peers replay it through
            // ResetTriggerInternal.
            recordedState.RecordValueChange(name, false);

            if (name == Hit)
                hitWasSet= false;
        }

        currentAnimator.ResetTrigger(name);
    }

    #endregion Game State Animation

    #region Waiting on State

    public Coroutine WaitForStateEnd(string name, float maxWaitTime) {
        return StartCoroutine(WaitForStateToEnd(name, maxWaitTime));
    }

    public Coroutine WaitForStateChange(float maxWaitTime, string nameHash= "") {
        return StartCoroutine(WaitForState(maxWaitTime, nameHash));
    }

    /// <summary>
    /// A maxWaitTime of 0 means the current state's length. When nameHash is given, it first waits
    /// for a state matching that name or tag. In either case it then waits until the full path hash
    /// changes, and both loops share one deadline.
    /// </summary>
    protected virtual IEnumerator WaitForState(float maxWaitTime, string nameHash) {
        if (!currentAnimator)
            yield break;

        AnimatorStateInfo stateInfo= currentAnimator.GetCurrentAnimatorStateInfo(0);

        if (maxWaitTime == 0)
            maxWaitTime= stateInfo.length;

        float endTime= Time.time + maxWaitTime;

        if (!string.IsNullOrEmpty(nameHash)) {
            while (Time.time < endTime) {
                stateInfo= currentAnimator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(nameHash) || stateInfo.IsTag(nameHash))
                    break;

                yield return null;
            }
        }

        // If the name never appeared before the deadline, the second loop exits at once because
        // endTime has already passed.
        int stateHash= stateInfo.fullPathHash;
        while (Time.time < endTime) {
            stateInfo= currentAnimator.GetCurrentAnimatorStateInfo(0);
            if (stateHash != stateInfo.fullPathHash)
                break;

            yield return null;
        }
    }

    protected virtual IEnumerator WaitForStateToEnd(string name, float maxWaitTime) {
        if (!currentAnimator)
            yield break;

        AnimatorStateInfo stateInfo= currentAnimator.GetCurrentAnimatorStateInfo(0);

        if (maxWaitTime == 0)
            maxWaitTime= stateInfo.length;

        float endTime= Time.time + maxWaitTime;
        // Polls until a state with the given name or tag appears, then waits for that state's length.
        while (Time.time < endTime && (!stateInfo.IsTag(name) && !stateInfo.IsName(name))) {
            if (!currentAnimator)
                yield break;

            stateInfo= currentAnimator.GetCurrentAnimatorStateInfo(0);
            yield return null;
        }

        // Waits the matched state's full length after the polling, so the total can exceed
        // maxWaitTime. On timeout it uses the last state read.
        yield return Yielders.Seconds(stateInfo.length);
    }

    /// <summary>
    /// Returns true only for a known parameter whose value changed. Names outside indexMap return
    /// false and are never recorded. Example: calling SetBool(Moving, true) twice returns true,
    /// then false.
    /// </summary>
    private bool SetIndexValue(int name, float value) {
        bool ret= false;
        for (int i= 0; i < indexMap.Length; i++) {
            if (indexMap[i] == name) {
                ret= value != indexValueMap[i];
                indexValueMap[i]= value;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns the live record. A reference held across FlushStateChanges keeps the older changes.
    /// </summary>
    public virtual StateAnimatorState GetState() {
        return recordedState;
    }

    public virtual void SetRemoteState(StateAnimatorState state) {
        recievedStates.Enqueue(state);
    }

    /// <summary>
    /// Each call applies the first pending value of every sequence in the current state and removes
    /// it. Example: Moving [true, false] with Hit [true] takes three calls. The first applies both
    /// first values, the second applies Moving false, and the third finds nothing and clears
    /// processingRemoteState. The next call dequeues the following state.
    /// </summary>
    public virtual void ProcessRemoteState() {
        if (recievedStates.Count == 0 && processingRemoteState == null)
            return;

        if (processingRemoteState == null) {
            if (recievedStates.Count == 0)
                return;

            processingRemoteState= recievedStates.Dequeue();
        }

        bool hasMore= false;
        foreach (var pair in processingRemoteState.boolValueSequences) {
            if (pair.Value.Count > 0) {
                SetRemoteStateValue(pair.Key, pair.Value[0]);
                pair.Value.RemoveAt(0);
                hasMore= true;
            }
        }

        foreach (var pair in processingRemoteState.floatValueSequences) {
            if (pair.Value.Count > 0) {
                SetRemoteStateValue(pair.Key, pair.Value[0]);
                pair.Value.RemoveAt(0);
                hasMore= true;
            }
        }

        foreach (var pair in processingRemoteState.intValueSequences) {
            if (pair.Value.Count > 0) {
                SetRemoteStateValue(pair.Key, pair.Value[0]);
                pair.Value.RemoveAt(0);
                hasMore= true;
            }
        }

        if (!hasMore)
            processingRemoteState= null;
    }

    public virtual void FlushStateChanges() {
        recordedState= new StateAnimatorState();
    }

    #endregion Waiting on State

    public virtual void OverrideAnimator(Animator animator) {
        overrideAnimator= animator;
        if (overrideAnimator)
            overrideAnimator.logWarnings= false;
    }

    #endregion Public Methods 

    #region Private Methods (1) 

    /// <summary>
    /// Looks up the key's type in parameterTypes, and unknown keys default to Bool. Values are
    /// unboxed, so the boxed type must match exactly; an int under a Float key throws
    /// InvalidCastException.
    /// </summary>
    private void SetRemoteStateValue(int key, object value) {
        AnimatorControllerParameterType type= AnimatorControllerParameterType.Bool;
        for (int i= 0; i < indexMap.Length; i++) {
            if (indexMap[i] == key) {
                type= parameterTypes[i];
                break;
            }
        }

        switch (type) {
        case AnimatorControllerParameterType.Bool:
            SetBoolInternal(key, (bool)value);
            break;

        case AnimatorControllerParameterType.Float:
            SetFloatInternal(key, (float)value);
            break;

        case AnimatorControllerParameterType.Int:
            SetIntegerInternal(key, (int)value);
            break;

        // A true trigger value fires the trigger and false resets it, matching how triggers are
        // recorded.
        case AnimatorControllerParameterType.Trigger:
            if ((bool)value)
                SetTriggerInternal(key);
            else
                ResetTriggerInternal(key);
            break;
        }
    }

    #endregion Private Methods 
}
