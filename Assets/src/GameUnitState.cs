/*
 * Runs the unit's two state machines. UnitAIStateMachine tracks the GameUnitState, and its enter,
 * update and exit handlers drive animator parameters; UnitActiveAbilityMachine tracks the active
 * ability index. SwitchState acts only on the owner and only for states in enabledStates, which
 * stun, death and game-mode end narrow and which EnableAllStates or ResetStateMachines restore.
 * Agent start and stop events move the unit between moving and idle, and canActivateAbility gates
 * ActivateAbility.
 */
using System;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using Newtonsoft.Json;
using UnityEngine;

public partial class GameUnit
{
    #region Public Member Variables

    [NonSerialized, HideInInspector] public StateMachine<GameUnitState> UnitAIStateMachine;
    public StateMachine<int> UnitActiveAbilityMachine;

    private Action<Vector3> beganMovingDelegate;
    private Action<Vector3> stoppedMovingDelegate;

    public GameUnitState currentState { get { return UnitAIStateMachine != null ? UnitAIStateMachine.currentState : GameUnitState.idle; } }
    /// <summary>
    /// A unit cannot cast while stunned, while the ability state is disabled, or while in intro,
    /// dead, dodging, stunned or interacting. It also cannot cast while already in the ability
    /// state, and after more than 15 seconds there the getter itself clears the queue and forces
    /// idle. Otherwise, any ability that is neither a synergy trigger nor passive blocks casting
    /// while active, or while starting or casting unless it is a synergy ability.
    /// </summary>
    public bool canActivateAbility
    {
        get
        {
            if (isStunned)
                return false;

            if ((enabledStates & GameUnitState.ability) == 0)
                return false;
                        
            switch (currentState)
            {
                case GameUnitState.intro:
                case GameUnitState.dead:
                case GameUnitState.dodging:
                case GameUnitState.stunned:
                case GameUnitState.interacting:
                    return false;

                case GameUnitState.ability:
                    if (UnitAIStateMachine != null && UnitAIStateMachine.timeInCurrentState > 15)
                    {
                        UnitAIStateMachine.ClearQueue();
                        UnitAIStateMachine.ChangeState(GameUnitState.idle);
                    }
                    return false;

                default:
                    for (int i = 0; i < abilities.Count; ++i)
                    {
                        var ability = abilities[i];
                        if (!ability.HasBehavior(DataDrivenAbilityBehavior.SYNERGY_TRIGGERER)
                            && !ability.HasBehavior(DataDrivenAbilityBehavior.PASSIVE_STATUS))
                        {
                            switch (ability.abilityState)
                            {
                                case GameUnitDataDrivenAbility.AbilityState.STARTING:
                                case GameUnitDataDrivenAbility.AbilityState.CASTING:
                                    if (!ability.isSynergyAbility)
                                        return false;
                                    break;

                                case GameUnitDataDrivenAbility.AbilityState.ACTIVE:
                                    return false;
                            }
                        }
                    }
                    return true;
            }
        }
    }
    #endregion

    #region Animation/State Syncing

    protected virtual void EnableStateMachine()
    {
        // All bits are enabled during setup; OnInit later restores the named states through
        // ResetStateMachines.
        enabledStates = (GameUnitState)~0;
        if (UnitAIStateMachine == null)
        {
            // Built once and kept across enables. Handlers are registered per state, and
            // exceptions are logged.
            UnitAIStateMachine = new StateMachine<GameUnitState>((GameUnitState)~0, (a, b) => a == b, x => (int)x)
                .AddStateEnterAction(GameUnitState.dead, OnDeadEnter)
                .AddStateUpdateAction(GameUnitState.dead, OnDeadUpdate)

                .AddStateEnterAction(GameUnitState.idle, OnIdleEnter)
                .AddStateUpdateAction(GameUnitState.idle, OnIdleUpdate)

                .AddStateEnterAction(GameUnitState.moving, OnMoveEnter)
                .AddStateUpdateAction(GameUnitState.moving, OnMoveUpdate)
                .AddStateExitAction(GameUnitState.moving, OnMoveExit)

                .AddStateEnterAction(GameUnitState.intro, OnIntroEnter)
                .AddStateUpdateAction(GameUnitState.intro, OnIntroUpdate)
                .AddStateExitAction(GameUnitState.intro, OnIntroExit)

                .AllowSelfTransitions(GameUnitState.ability)
                .AddStateEnterAction(GameUnitState.ability, OnAbilityEnter)
                .AddStateExitAction(GameUnitState.ability, OnAbilityExit)

                .AddStateEnterAction(GameUnitState.dodging, OnDodgeEnter)

                .AddStateEnterAction(GameUnitState.stunned, OnStunnedEnter)
                .AddStateExitAction(GameUnitState.stunned, OnStunnedExit)

                .AddStateEnterAction(GameUnitState.interacting, OnInteractingEnter)
                .OnException(e => GLog.LogException(GLogCategory.GAME, e))
                .OnVerboseLog(m => { });
        }

        if (UnitActiveAbilityMachine == null)
        {
            // Negative values mean no ability index: it starts at int.MinValue / 2, and
            // OnDeadEnter sets int.MinValue. Indices 0 to 9 may re-enter themselves, and each
            // entry writes the index to the animator.
            UnitActiveAbilityMachine = new StateMachine<int>(int.MinValue / 2, (a, b) => a == b, x => x)
                .OnException(e => GLog.LogException(GLogCategory.GAME, e))
                .OnVerboseLog(m => { })
                .AddGlobalEnterAction(OnActiveAbilityEnter);
            UnitActiveAbilityMachine.instant = true;

            for (int i = 0; i < 10; ++i)
            {
                UnitActiveAbilityMachine.AllowSelfTransitions(i);
            }
        }

        // Agent events drive moving and idle; DisableStateMachine removes these listeners.
        mAgent.OnBeganMoving.AddListener(OnStartedMoving);
        mAgent.OnStoppedMoving.AddListener(OnStoppedMoving);

        UnitAIStateMachine.ClearQueue();
        UnitActiveAbilityMachine.ClearQueue();

        SwitchState(GameUnitState.intro);
    }

    /// <summary>
    /// Ignored while movement is locked, so the unit keeps its current state.
    /// </summary>
    protected virtual void OnStartedMoving(Vector3 position)
    {
        if (!movementLocked)
        {
            isMoving = true;
            SwitchState(GameUnitState.moving);
        }
    }

    protected virtual void OnStoppedMoving(Vector3 position)
    {
        isMoving = false;
        SwitchState(GameUnitState.idle);
    }

    protected virtual void DisableStateMachine()
    {
        mAgent.OnBeganMoving.RemoveListener(OnStartedMoving);
        mAgent.OnStoppedMoving.RemoveListener(OnStoppedMoving);
    }

    protected virtual void CancelState()
    {
    }

    protected virtual void UpdateStateMachines()
    {
        if (UnitAIStateMachine == null)
            return;

        UnitAIStateMachine.UpdateStateMachine();
        UnitActiveAbilityMachine.UpdateStateMachine();
    }

    protected virtual bool IsStateEnabled(GameUnitState state)
    {
        return (enabledStates & state) != 0;
    }

    protected virtual void OnIdleEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetBool(StateAnimator.Moving, false);
        }
    }

    protected virtual void OnIdleUpdate()
    {
        if (mAgent.velocity != Vector3.zero)
        {
            SwitchState(GameUnitState.moving);
        }
    }

    protected virtual void OnMoveEnter()
    {
        OnUnitBeganMoving.Invoke(this);
    }

    protected virtual void OnMoveUpdate()
    {
        // Keeps the stopping distance between the unit's radius and 10: with a radius of 0.5, a
        // stopping distance of 0.2 becomes 0.5.
        mAgent.stoppingDistance = Mathf.Clamp(mAgent.stoppingDistance, radius, 10);
        if (!movementLocked)
        {
            if (mAgent.velocity != Vector3.zero)
            {
                if (mHasAnimator)
                {
                    mAnimator.SetBool(StateAnimator.Moving, true);
                }
            }
        }
    }

    protected virtual void OnMoveExit()
    {
        // The destination event fires only while an ability index of 0 or more is set.
        if (UnitActiveAbilityMachine.currentState >= 0)
        {
            OnUnitDestinationReached.Invoke(this);
        }
    }

    protected virtual void OnAbilityEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetTrigger(StateAnimator.Ability);
        }
    }

    protected virtual void OnAbilityExit()
    {

    }

    protected virtual void OnIntroEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetBool(StateAnimator.Moving, false);
            mAnimator.SetTrigger(StateAnimator.Intro);
        }
    }

    /// <summary>
    /// Leaves the intro state once the layer-0 animation is no longer named or tagged intro,
    /// checked only after half a second in the state. With no animator, or no current animator, it
    /// goes to idle at once.
    /// </summary>
    protected virtual void OnIntroUpdate()
    {
        if (mHasAnimator)
        {
            mAnimator.SetupAnimators();

            // poll our current animator to see if we're still in an "Intro" animation
            if (mAnimator.currentAnimator)
            {
                if (UnitAIStateMachine.timeInCurrentState > 0.5f)
                {
                    var state = mAnimator.currentAnimator.GetCurrentAnimatorStateInfo(0);
                    if (!state.IsName("intro")
                        && !state.IsTag("intro"))
                    {
                        SwitchState(GameUnitState.idle);
                    }
                }
            }
            else
            {
                SwitchState(GameUnitState.idle);
            }
        }
        else
        {
            SwitchState(GameUnitState.idle);
        }
    }

    /// <summary>
    /// Clears the intro trigger and jumps straight to the idle clip.
    /// </summary>
    protected virtual void OnIntroExit()
    {
        if (mHasAnimator
            && mAnimator.currentAnimator)
        {
            mAnimator.ResetTrigger(StateAnimator.Intro);
            mAnimator.currentAnimator.Play("idle", 0);
        }
    }

    protected virtual void OnDodgeEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetTrigger(StateAnimator.Dodge);
        }
    }

    /// <summary>
    /// Death allows only the dead state, cancels every ability and clears the ability index.
    /// </summary>
    protected virtual void OnDeadEnter()
    {
        enabledStates = GameUnitState.dead;
        for (int i = 0; i < abilities.Count; ++i)
        {
            abilities[i].CancelAbility();
        }

        if (mHasAnimator)
        {
            mAnimator.SetBool(StateAnimator.Moving, false);
            mAnimator.SetTrigger(StateAnimator.Death);
        }

        UnitActiveAbilityMachine.ChangeState(int.MinValue);
    }

    protected virtual void OnDeadUpdate()
    {
        // Asks for idle once health is back. SwitchState accepts it only after enabledStates is
        // widened again, as ResetStateMachines does in OnInit.
        if (isAlive)
        {
            SwitchState(GameUnitState.idle);
        }
    }

    protected virtual void OnStunnedEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetBool(StateAnimator.Stun, true);
        }
    }

    protected virtual void OnStunnedExit()
    {
        if (mHasAnimator)
        {
            mAnimator.SetBool(StateAnimator.Stun, false);
        }
    }

    protected virtual void OnInteractingEnter()
    {
        if (mHasAnimator)
        {
            mAnimator.SetTrigger(StateAnimator.Interact);
        }
    }

    protected virtual void OnActiveAbilityEnter(int newIndex)
    {
        if (mHasAnimator)
        {
            mAnimator.SetInteger(StateAnimator.AbilityIndex, newIndex);
        }
    }
    #endregion

    #region Ability Interaction
    /// <summary>
    /// Starts the ability with this id. Passive status abilities skip the stun and
    /// canActivateAbility checks, and the auto-target is refreshed before starting.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void ActivateAbility(int abilityId)
    {
        var ability = abilities.Find(q => q.abilityData.id == abilityId);
        if (ability == null)
        {
            return;
        }

        if (ability.HasBehavior(DataDrivenAbilityBehavior.PASSIVE_STATUS) == false)
        {
            if (isStunned)
                return;

            if (!canActivateAbility)
                return;
        }

        UpdateAutoTargetedUnit();

        ability.StartAbility();
    }

    /// <summary>
    /// Cancels every ability with this id, unlike ActivateSynergy, which stops at the first match.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected virtual void CancelAbility(int abilityId)
    {
        for (int i = 0; i < abilities.Count; ++i)
        {
            if (abilities[i].abilityData.id == abilityId)
            {
                abilities[i].CancelAbility();
            }
        }
    }

    [NetRPC(NetRPC.NetRPCMode.OwnerOnly)]
    protected virtual void ActivateSynergy(int abilityId, int unitId, int triggeredUnit)
    {
        for (int i = 0; i < abilities.Count; ++i)
        {
            if (abilities[i].abilityData.id == abilityId)
            {
                abilities[i].RemoteSynergyTriggered(unitId, triggeredUnit);
                return;
            }
        }
    }
    #endregion

    #region State Controls
    /// <summary>
    /// Non-owners do nothing here; their state follows sync. A request for a state outside
    /// enabledStates is dropped. A switch to dead clears the queue and sets instant, which stays
    /// set until ResetStateMachines clears it.
    /// </summary>
    public virtual void SwitchState(GameUnitState newState)
    {
        if (isOwner)
        {
            if (UnitAIStateMachine == null)
                return;

            if (IsStateEnabled(newState))
            {
                /* Fix weird visual bugs. Always attempt an instantaneous switch to the death state */
                if (newState == GameUnitState.dead)
                {
                    UnitAIStateMachine.ClearQueue();
                    UnitAIStateMachine.instant = true;
                }
                UnitAIStateMachine.ChangeState(newState);
            }
        }
    }

    public virtual void SwitchAbilityIndex(int newIndex)
    {
        UnitActiveAbilityMachine.ChangeState(newIndex);
    }

    /// <summary>
    /// Restores every state and clears both queues without leaving the current state.
    /// </summary>
    public virtual void EnableAllStates()
    {
        enabledStates = allStates;

        if (UnitAIStateMachine != null)
        {
            UnitAIStateMachine.ClearQueue();
        }

        if (UnitActiveAbilityMachine != null)
        {
            UnitActiveAbilityMachine.ClearQueue();
        }
    }

    /// <summary>
    /// Restores every state, clears instant and resets both machines; OnInit calls it before
    /// entering intro.
    /// </summary>
    public virtual void ResetStateMachines()
    {
        enabledStates = allStates;
        if (UnitAIStateMachine != null)
        {
            UnitAIStateMachine.instant = false;
            UnitAIStateMachine.Reset();
        }

        if (UnitActiveAbilityMachine != null)
        {
            UnitActiveAbilityMachine.Reset();
        }
    }
    #endregion
}
