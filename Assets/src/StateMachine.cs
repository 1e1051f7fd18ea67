using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;

/// <summary>
/// Generic state machine keyed by T with per-state enter, update and exit actions, per-pair
/// transition actions and global enter and exit actions. State equality always goes through the
/// comparer built from the supplied equality and hash functions, so T need not implement equality
/// itself.
/// </summary>
public class StateMachine<T> : IDisposable
{
    #region Constants/Readonly
    private const string LOG_CURRENT_STATE_ACTIVE = "{0}<{1}>: CurrentState already = {2}";
    private const string LOG_CURRENT_STATE_TRANSITIONING = "{0}<{1}>: CurrentState is already transitioning to state = {2}";
    private const string LOG_CURRENT_STATE_CHANGED = "{0}<{1}>: ChangeState {2} -> {3}";
    private const string LOG_CURRENT_STATE_ENTER_ACTIONS = "{0}<{1}>: EnterActions {2}";
    private const string LOG_CURRENT_STATE_TRANSITIONS = "{0}<{1}>: StateTransitions {2} -> {3}";
    private const string LOG_CURRENT_STATE_EXIT_ACTIONS = "{0}<{1}>: ExitActions {2}";
    private const string DEFAULT_NAME = "StateMachine";
    #endregion

    #region Inner Classes/Enums
    public delegate void ActionDelegate();
    public delegate void StateActionDelegate(T state);
    public delegate void StateTransitionDelegate(T state, T newState);
    #endregion

    #region Private Members
    private PooledDictionary<T, PooledList<StateActionDelegate>> mEnterActions;
    private PooledDictionary<T, PooledList<StateActionDelegate>> mUpdateActions;
    private PooledDictionary<T, PooledList<StateActionDelegate>> mExitActions;
    /// <summary>
    /// Keys are two-element arrays {from, to}. The dictionary is created with a null comparer, so
    /// lookups here must reuse the exact array instance that GetKeyValuePair returns, not an equal
    /// copy.
    /// </summary>
    private PooledDictionary<T[], PooledList<StateTransitionDelegate>> mStateTransitions;
    private PooledDictionary<T, object> mTokens;
    private PooledList<StateActionDelegate> mGlobalEnterActions;
    private PooledList<StateActionDelegate> mGlobalExitActions;
    private PooledList<T> mSelfTransitionStates;
    /// <summary>
    /// Holds state changes requested after the first state is set; UpdateStateMachine applies at
    /// most one per call.
    /// </summary>
    private Queue<T> stateChangeQueue = new Queue<T>();
    private string machineName = string.Empty;
    private bool initialStateSet;
    private T transitionToState;
    /// <summary>
    /// Sentinel meaning "no state". It is what Reset restores and what transitionToState holds when
    /// no change is in progress.
    /// </summary>
    private T nullState;
    private bool verboseLoggingEnabled = false;
    private event Action<object> onVerboseLog = a => { };
    private event Action<Exception> onException = a => { };
    private event Action<T> onStateChanged = a => { };
    #endregion

    #region Constructors/Destructor
    public StateMachine(T nullState, Func<T, T, bool> comparer, Func<T, int> hash) : this(string.Empty, nullState, comparer, hash) { }
    #endregion

    #region Constructors/Destructor
    public StateMachine(string name, T nullState, Func<T, T, bool> comparer, Func<T, int> hash)
    {
        if (string.IsNullOrEmpty(name))
            name = DEFAULT_NAME;

        machineName = name;

        this.nullState = nullState;
        this.transitionToState = nullState;
        // The starting current state is default(T), not nullState. The first ChangeState still
        // runs exit actions for default(T), which is why its lists are created just below.
        this.currentState = default(T);
        this.stateComparer = Comparers.Create(comparer, hash);

        this.mEnterActions = PooledDictionary<T, PooledList<StateActionDelegate>>.Get(10, stateComparer);
        this.mUpdateActions = PooledDictionary<T, PooledList<StateActionDelegate>>.Get(10, stateComparer);
        this.mExitActions = PooledDictionary<T, PooledList<StateActionDelegate>>.Get(10, stateComparer);
        this.mStateTransitions = PooledDictionary<T[], PooledList<StateTransitionDelegate>>.Get(10, null);
        this.mGlobalEnterActions = PooledList<StateActionDelegate>.Get();
        this.mGlobalExitActions = PooledList<StateActionDelegate>.Get();
        this.mSelfTransitionStates = PooledList<T>.Get();

        // Every state used as currentState needs entries in all three action dictionaries, because
        // ChangeStateInternal indexes them directly without checking.
        EnsureStateDictionaries(currentState);

        mCurrentStateActionList = mUpdateActions[currentState];
    }
    #endregion

    #region Properties	
    public T currentState { get; private set; }
    public T previousState { get; private set; }
    public float timeInCurrentState { get; private set; }
    public bool throwExceptions { get; set; }
    public bool instant { get; set; }
    #endregion

    #region Cached Properties
    private PooledList<StateActionDelegate> mCurrentStateActionList;
    private float currentStateEnterTime;
    private T lastSetStateThisFrame;
    private IEqualityComparer<T> stateComparer;
    #endregion

    #region Public Methods
    /// <summary>
    /// Resets the state machine to have no current state
    /// </summary>
    public void Reset()
    {
        // Timing and queue data are cleared and the cached update list becomes the null state's;
        // registered actions, tokens and self-transition states are kept, and previousState is
        // left unchanged.
        currentState = nullState;
        EnsureStateDictionaries(currentState);
        mCurrentStateActionList = mUpdateActions[currentState];
        initialStateSet = false;
        lastSetStateThisFrame = default(T);
        currentStateEnterTime = 0;
        timeInCurrentState = 0;
        ClearQueue();
    }

    /// <summary>
    /// Clears the state queue
    /// </summary>
    public void ClearQueue()
    {
        stateChangeQueue.Clear();
    }



    /// <summary>
    /// Releases all previously created state transition action lists back into their respective object pools
    /// </summary>
    public void Dispose()
    {
        foreach (var kvp in mEnterActions)
            kvp.Value.ReturnToPool();

        foreach (var kvp in mUpdateActions)
            kvp.Value.ReturnToPool();

        foreach (var kvp in mExitActions)
            kvp.Value.ReturnToPool();

        foreach (var kvp in mStateTransitions)
        {
            // The transition keys come from AllocatedArray and are handed back to that pool
            // together with their lists.
            AllocatedArray<T>.Return(kvp.Key);
            kvp.Value.ReturnToPool();
        }

        mEnterActions.ReturnToPool();
        mUpdateActions.ReturnToPool();
        mExitActions.ReturnToPool();
        mStateTransitions.ReturnToPool();
        mGlobalEnterActions.ReturnToPool();
        mGlobalExitActions.ReturnToPool();
        mSelfTransitionStates.ReturnToPool();
        if (mTokens != null)
            mTokens.ReturnToPool();

        // Fields are nulled after returning them to their pools, so any later use of this instance
        // fails instead of touching pooled objects that may now belong to someone else.
        mEnterActions = null;
        mUpdateActions = null;
        mExitActions = null;
        mStateTransitions = null;
        mGlobalEnterActions = null;
        mGlobalExitActions = null;
        mSelfTransitionStates = null;
        mTokens = null;
    }

    /// <summary>
    /// Adds the specified action to the provided state's enter list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateEnterAction(T state, StateActionDelegate action)
    {
        if (!mEnterActions.ContainsKey(state))
            mEnterActions.Add(state, PooledList<StateActionDelegate>.Get());

        mEnterActions[state].Add(action);

        return this;
    }

    /// <summary>
    /// Adds the specified action to the provided state's update list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateUpdateAction(T state, StateActionDelegate action)
    {
        if (!mUpdateActions.ContainsKey(state))
            mUpdateActions.Add(state, PooledList<StateActionDelegate>.Get());

        mUpdateActions[state].Add(action);

        return this;
    }

    /// <summary>
    /// Adds the specified action to the provided state's exit list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateExitAction(T state, StateActionDelegate action)
    {
        if (!mExitActions.ContainsKey(state))
            mExitActions.Add(state, PooledList<StateActionDelegate>.Get());

        mExitActions[state].Add(action);

        return this;
    }

    /// <summary>
    /// Adds the specified action to the provided to/from state transition
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateTransition(T from, T to, StateTransitionDelegate action)
    {
        // Reuses an existing key array when one already exists for this pair, so that all actions
        // for the same from/to pair end up in one list.
        var kvp = GetKeyValuePair(from, to);

        if (!mStateTransitions.ContainsKey(kvp))
            mStateTransitions.Add(kvp, PooledList<StateTransitionDelegate>.Get());

        mStateTransitions[kvp].Add(action);
        return this;
    }



    /// <summary>
    /// Adds the specified action to the provided state's enter list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateEnterAction(T state, ActionDelegate action)
    {
        return AddStateEnterAction(state, delegate (T s) { action(); });
    }

    /// <summary>
    /// Adds the specified action to the provided state's update list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateUpdateAction(T state, ActionDelegate action)
    {
        return AddStateUpdateAction(state, delegate (T s) { action(); });
    }

    /// <summary>
    /// Adds the specified action to the provided state's exit list
    /// </summary>
    /// <param name="state"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateExitAction(T state, ActionDelegate action)
    {
        return AddStateExitAction(state, delegate (T s) { action(); });
    }

    /// <summary>
    /// Adds the specified action to the provided to/from state transition
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddStateTransition(T from, T to, ActionDelegate action)
    {
        return AddStateTransition(from, to, delegate (T f, T t) { action(); });
    }



    /// <summary>
    /// Adds the specified action to the global enter list, these actions are invoked on every state change
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddGlobalEnterAction(StateActionDelegate action)
    {
        mGlobalEnterActions.Add(action);
        return this;
    }

    /// <summary>
    /// Adds the specified action to the global enter list, these actions are invoked on every state change
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddGlobalEnterAction(ActionDelegate action)
    {
        return AddGlobalEnterAction(delegate (T s) { action(); });
    }

    /// <summary>
    /// Adds the specified action to the global exit list, these actions are invoked on every state change
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddGlobalExitAction(StateActionDelegate action)
    {
        mGlobalExitActions.Add(action);
        return this;
    }

    /// <summary>
    /// Adds the specified action to the global exit list, these actions are invoked on every state change
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public StateMachine<T> AddGlobalExitAction(ActionDelegate action)
    {
        return AddGlobalExitAction(delegate (T s) { action(); });
    }



    /// <summary>
    /// Adds the provided states to the list so that the state machine can be switched into the same state again
    /// </summary>
    /// <param name="options"></param>
    /// <returns></returns>
    public StateMachine<T> AllowSelfTransitions(params T[] options)
    {
        // Duplicates are allowed and harmless, since the check only looks for any match.
        mSelfTransitionStates.AddRange(options);
        return this;
    }

    /// <summary>
    /// Assigns a token to the specified state, which will be passed in to the state machine through the public GetStateToken method while the state machine is in that state
    /// </summary>
    /// <param name="state"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public StateMachine<T> SetStateToken(T state, object token)
    {
        if (mTokens == null)
            mTokens = PooledDictionary<T, object>.Get(1, stateComparer);

        // Removing first lets a second call replace the token instead of throwing on a duplicate
        // key.
        mTokens.Remove(state);
        mTokens.Add(state, token);

        return this;
    }

    /// <summary>
    /// Gets the token for the current state
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public object GetStateToken(T state)
    {
        if (mTokens != null && mTokens.ContainsKey(state))
            return mTokens[state];

        return null;
    }

    public StateMachine<T> UpdateStateMachine()
    {
        // Measured in scaled game time from the moment the last state change completed.
        this.timeInCurrentState = Time.time - this.currentStateEnterTime;

        for (int i = 0; i < mCurrentStateActionList.Count; i++)
        {
            try
            {
                // Captures the state before each update action. If an action changes the state,
                // for example with instant set, the remaining actions of the old state are
                // skipped.
                var currState = currentState;
                mCurrentStateActionList[i](currentState);
                if (!StatesEqual(currentState, currState))
                    break;
            }
            catch (Exception ex)
            {
                // An exception from one action is reported and then, unless throwExceptions is
                // set, the loop moves on to the next action.
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }

        if (stateChangeQueue.Count > 0)
        {
            try
            {
                // Only one queued change is applied per update. Further requests wait for later
                // calls, so a burst of changes can take several frames to apply.
                ChangeStateInternal(stateChangeQueue.Dequeue());
            }
            catch (Exception ex)
            {
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }

        // Clears the per-frame duplicate guard so that the same state can be queued again next
        // frame.
        lastSetStateThisFrame = nullState;
        return this;
    }

    public StateMachine<T> ChangeState(T newState)
    {
        // We only do the check if the change state is different from the current state if this is not the initial change state, otherwise we miss the initial change state when
        // calling this method at the start of the application before the first call to UpdateStateMachine, because StatesEqual(current, new) == true in this scenario and we never set the first state
        if (!initialStateSet || instant)
        {
            ChangeStateInternal(newState);
        }
        else if (!StatesEqual(lastSetStateThisFrame, newState))
        {
            stateChangeQueue.Enqueue(newState);
            lastSetStateThisFrame = newState;
        }

        return this;
    }

    /// <summary>
    /// Accepts a verbose log callback; verbose logging is not enabled by this call
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public StateMachine<T> OnVerboseLog(Action<object> callback)
    {
        return this;
    }

    /// <summary>
    /// Registers a new action to receive exceptions thrown from this instance
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public StateMachine<T> OnException(Action<Exception> callback)
    {
        this.onException += callback;
        return this;
    }

    /// <summary>
    /// Registers a new action to be notified whenever the state is changed
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public StateMachine<T> OnStateChanged(Action<T> callback)
    {
        this.onStateChanged += callback;
        return this;
    }
    #endregion

    #region Internal Methods
    private StateMachine<T> ChangeStateInternal(T newState)
    {
        // Make sure we don't set current state to the current state unless it's an option and there are no current states
        if (StatesEqual(currentState, newState) && initialStateSet)
        {
            var canTargetSelf = false;
            for (int i = 0; i < mSelfTransitionStates.Count; i++)
            {
                if (StatesEqual(mSelfTransitionStates[i], newState))
                    canTargetSelf = true;
            }

            if (!canTargetSelf)
            {
                if (verboseLoggingEnabled)
                    onVerboseLog(string.Format(LOG_CURRENT_STATE_ACTIVE, machineName, typeof(T).Name, currentState));

                return this;
            }
        }

        // Set before the re-entry guard below, so a later ChangeState call queues its state
        // instead of applying it immediately.
        initialStateSet = true;

        // Make sure we're not already switching to the new state
        if (StatesEqual(transitionToState, newState))
        {
            if (verboseLoggingEnabled)
                onVerboseLog(string.Format(LOG_CURRENT_STATE_TRANSITIONING, machineName, typeof(T).Name, newState));

            return this;
        }

        this.transitionToState = newState;

        // Make sure we have a state dictionary for both the current state and new state, if this is our first time arriving in this state
        EnsureStateDictionaries(currentState);
        EnsureStateDictionaries(newState);

        if (verboseLoggingEnabled)
        {
            onVerboseLog(string.Format(LOG_CURRENT_STATE_CHANGED, machineName, typeof(T).Name, currentState, newState));
            onVerboseLog(string.Format(LOG_CURRENT_STATE_EXIT_ACTIONS, machineName, typeof(T).Name, currentState));
        }

        // Pair transition actions are skipped on a permitted self-transition; only exit and enter
        // actions run then.
        if (!StatesEqual(currentState, newState))
        {
            if (verboseLoggingEnabled)
                onVerboseLog(string.Format(LOG_CURRENT_STATE_TRANSITIONS, machineName, typeof(T).Name, currentState, newState));

            // Looking up the pair here can allocate a new key array that is never stored when no
            // transition is registered for this pair.
            var transitionEnum = GetKeyValuePair(currentState, newState);
            if (mStateTransitions.ContainsKey(transitionEnum))
            {
                var transitions = mStateTransitions[transitionEnum];

                for (int i = 0; i < transitions.Count; i++)
                {
                    try
                    {
                        transitions[i](currentState, newState);
                    }
                    catch (Exception ex)
                    {
                        onException(ex);

                        if (throwExceptions)
                            throw ex;
                    }
                }
            }
        }

        var exitActions = mExitActions[currentState];
        // The count is captured once and each index is checked again, so an action that removes
        // entries from this list causes no out-of-range access and one that adds entries does not
        // extend the run.
        var c = exitActions.Count;
        for (int i = 0, count = c; i < count; i++)
        {
            try
            {
                if (i < exitActions.Count)
                {
                    exitActions[i](currentState);
                }
            }
            catch (Exception ex)
            {
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }

        for (int i = 0; i < mGlobalExitActions.Count; i++)
        {
            try
            {
                mGlobalExitActions[i](currentState);
            }
            catch (Exception ex)
            {
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }

        // The state swap happens only after all exit actions, so they see the old state as
        // currentState and enter actions see the new one.
        currentStateEnterTime = Time.time;
        // This temporarily points transitionToState at the old state, so while the enter actions
        // run, a request to return to the previous state is treated as already in progress and
        // dropped.
        transitionToState = currentState;
        previousState = currentState;
        currentState = newState;
        // The update list is cached here so that UpdateStateMachine avoids a dictionary lookup
        // every frame.
        mCurrentStateActionList = mUpdateActions[currentState];

        if (verboseLoggingEnabled)
            onVerboseLog(string.Format(LOG_CURRENT_STATE_ENTER_ACTIONS, machineName, typeof(T).Name, currentState));

        var enterActions = mEnterActions[currentState];
        c = enterActions.Count;
        for (int i = 0, count = c; i < count; i++)
        {
            try
            {
                if (enterActions.Count > i)
                {
                    enterActions[i](currentState);
                }
            }
            catch (Exception ex)
            {
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }

        for (int i = 0; i < mGlobalEnterActions.Count; i++)
        {
            try
            {
                mGlobalEnterActions[i](currentState);
            }
            catch (Exception ex)
            {
                onException(ex);

                if (throwExceptions)
                    throw ex;
            }
        }
        
        onStateChanged(currentState);

        // Marks the end of the change; after this a request for the same state is checked only by
        // the re-entry guard.
        transitionToState = nullState;

        return this;
    }

    /// <summary>
    /// Scans the existing keys linearly so that the same array instance is returned for a pair that
    /// is already registered; otherwise a fresh pooled array is filled in.
    /// </summary>
    private T[] GetKeyValuePair(T from, T to)
    {
        foreach(var kvp in mStateTransitions)
        {
            if (StatesEqual(kvp.Key[0], from) && StatesEqual(kvp.Key[1], to))
                return kvp.Key;
        }

        var k = AllocatedArray<T>.Get(2);
        k[0] = from;
        k[1] = to;

        return k;
    }

    /// <summary>
    /// Creates empty action lists on first use, so the direct indexing in ChangeStateInternal never
    /// misses a key.
    /// </summary>
    private void EnsureStateDictionaries(T state)
    {
        if (!mExitActions.ContainsKey(state))
            mExitActions.Add(state, PooledList<StateActionDelegate>.Get());

        if (!mUpdateActions.ContainsKey(state))
            mUpdateActions.Add(state, PooledList<StateActionDelegate>.Get());

        if (!mEnterActions.ContainsKey(state))
            mEnterActions.Add(state, PooledList<StateActionDelegate>.Get());
    }

    private bool StatesEqual(T state1, T state2)
    {
        return this.stateComparer.Equals(state1, state2);
    }
    #endregion
}
