/*
 * Drives a companion bot through a finite state machine that a single behaviour-tree action node
 * ticks. On each tick UpdateStateMachine runs the current state's actions. MakeDecision picks the
 * next state in priority order: reviving a dead player unit, leaving a danger area, using the heal
 * ability on a reachable target, and finally following a human player. The other states return to
 * MakeDecision when their goal is met or a timer runs out. A state reads its data from its own
 * token, so callers set the token before ChangeState. The shared deferToOtherStates flag becomes
 * Failure for the tree node, and quick-chat "come here" messages can force MoveToLocation from
 * outside the tree.
 */
using System;
using UnityEngine;

using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using Pathfinding;

public class AI_CompanionPlayer : AI_BehaviorBase
{
    /// <summary>
    /// Each value keys both the actions registered for it in Awake and its own token slot in the
    /// state machine.
    /// </summary>
    protected enum CompanionState
    {
        MakeDecision,
        MoveToLocation,
        FollowUnit,
        RevivePlayer,
        DefendPoint,
        AttackTarget,
        AvoidTarget,
        AvoidDangerZones,
        Flee,
    }

    private const string       NODE_NAME                   = "AI_CompanionPlayer.";
    private const string       PLAYER_SELECTOR             = "AI_CompanionPlayer.PLAYER_SELECTOR";
    private const string       CHOOSE_ACTION               = "AI_CompanionPlayer.CHOOSE_ACTION";

    private const string       REVIVE_ALLIES               = "AI_CompanionPlayer.REVIVE_ALLIES";
    private const string       FLEE                        = "AI_CompanionPlayer.FLEE";
    private const string       ASSIST                      = "AI_CompanionPlayer.ASSIST";
    private const string       POI                         = "AI_CompanionPlayer.POI";
    private const string       STAY_IN_RANGE               = "AI_CompanionPlayer.STAY_IN_RANGE";
    private const string       SYNERGIZE_ABILITIES         = "AI_CompanionPlayer.SYNERGIZE_ABILITIES";
    private const string       COMPANION_LOGIC             = "AI_CompanionPlayer.COMPANION_LOGIC";
    private const string       COMPANION_DEFER_LOCK        = "COMPANION_DEFER_MOVEMENT";

    /// <summary>
    /// AttackTarget gives up below this fraction of max health; for example, 20 of 100 health gives
    /// 0.2, which is under 0.25.
    /// </summary>
    private const float        LOW_HP_THRESHOLD_PERC       = 0.25f;

    private StateMachine<CompanionState> companionStateMachine;
    /// <summary>
    /// Read by UpdateStateMachine to report Failure; it keeps its value until MakeDecision clears
    /// it or a state action sets it.
    /// </summary>
    private bool          deferToOtherStates;
    /// <summary>
    /// Random offset of up to 5 units, picked each time MakeDecision chooses FollowUnit and added
    /// to the predicted follow point.
    /// </summary>
    private Vector3       myRandomMoveOffset;

    protected override void Awake()
    {
        base.Awake();

        // Passing this as owner lets Game.UnsubscribeAll(this) in OnDestroy remove the handler.
        Game.Subscribe(GameEvent.QuickChatMsgRecieved, OnQuickChatMsgRecieved, this);

        // -1, which is not a defined CompanionState, is the null state; the machine starts in
        // default(CompanionState), MakeDecision, whose update runs from the first tick.
        companionStateMachine = new StateMachine<CompanionState>((CompanionState)(-1), (x, y) => x == y, (x) => (int)x);
        // States with no action registered here do nothing on a tick, and the machine stays in
        // them until something calls ChangeState.
        companionStateMachine
            .AddStateUpdateAction(CompanionState.MakeDecision, OnMakeDecisionUpdate)
            .AddStateUpdateAction(CompanionState.MoveToLocation, OnMoveToLocationUpdate)
            .AddStateUpdateAction(CompanionState.FollowUnit, OnFollowUnitUpdate)
            .AddStateUpdateAction(CompanionState.RevivePlayer, OnRevivePlayerUpdate)
            .AddStateEnterAction(CompanionState.DefendPoint, OnDefendPointEnter)
            .AddStateUpdateAction(CompanionState.DefendPoint, OnDefendPointUpdate)
            .AddStateEnterAction(CompanionState.AttackTarget, OnAttackTargetEnter)
            .AddStateUpdateAction(CompanionState.AttackTarget, OnAttackTargetUpdate)
            .AddStateUpdateAction(CompanionState.AvoidTarget, OnAvoidTargetUpdate)
            .AddStateEnterAction(CompanionState.AvoidDangerZones, OnAvoidDamageZonesEnter)
            .AddStateEnterAction(CompanionState.Flee, OnFleeEnter)
            ;
        // Exceptions the machine reports are logged under the pathfinding category, and verbose
        // messages are dropped.
        companionStateMachine
            .OnException(e => GLog.LogException(GLogCategory.PATHFINDING, e))
            .OnVerboseLog(m => { });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        Game.UnsubscribeAll(this);
        // Unsubscribing first means no later quick-chat message can reach ChangeState after the
        // machine is disposed.
        companionStateMachine.Dispose();
    }

    //------------------------------------
    // Actions
    //------------------------------------
    protected virtual void ChangeState(CompanionState newState)
    {
        // A MoveToLocation token must already be a Vector3, or the unboxing cast throws. It is
        // snapped to the navmesh and pushed out of danger areas before the state is entered.
        if (newState == CompanionState.MoveToLocation) {
            Vector3 location = (Vector3)companionStateMachine.GetStateToken(CompanionState.MoveToLocation);
            location = World.ClosestPointOnNavmesh(location);

            bool modified;
            location = AI_DangerArea.GetSafePosition(unit.team, location, out modified);

            companionStateMachine.SetStateToken(CompanionState.MoveToLocation, location);
        }

        companionStateMachine.ChangeState(newState);
    }

    protected virtual void OnMakeDecisionUpdate(CompanionState state)
    {
        // Cleared on each decision pass; it is set again only if no branch below picks a state.
        deferToOtherStates = false;

        //------------------------------------
        // Squad Influenced
        //------------------------------------
        foreach (var squadMate in GameUnit.playerUnits) {
            if (!squadMate.isAlive) {
                companionStateMachine.SetStateToken(CompanionState.RevivePlayer, squadMate);
                ChangeState(CompanionState.RevivePlayer);
                return;
            }
        }

        //------------------------------------
        // Environment Influenced
        //------------------------------------
        {
            bool modified;
            // modified is true when the current position lies in a danger area for this team, and
            // the returned point is where to go instead.
            var safetyPosition = AI_DangerArea.GetSafePosition(this.unit.team, mTransform.position, out modified);
            if (modified) {
                companionStateMachine.SetStateToken(CompanionState.MoveToLocation, safetyPosition);
                ChangeState(CompanionState.MoveToLocation);
                return;
            }
        }

        //------------------------------------
        // Action Influenced
        //------------------------------------
        {
            var ability = this.unit.abilities.Find(q => q.HasBehavior(DataDrivenAbilityBehavior.Heal));
            if (ability != null) {
                // The fourth argument caps the search at 20, the same slot AI_HuntForTargets fills
                // with its agro distance.
                var targets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, 20);
                if (this.unit.room) {
                    // Inside a room, only units in that same room stay candidates. After that,
                    // unreachable ones are removed and the rest are sorted nearest first.
                    targets.RemoveAll(q => !this.unit.room.unitsInside.Contains(q));
                }
                targets.RemoveAll(q => !World.CanReach(mTransform.position, q.mTransform.position));
                targets.Sort(ability.SortByClosest);

                var target = (targets.Count > 0) ? targets[0] : null;
                // The pooled list goes back only after the nearest target has been read, so
                // targets must not be used past this point.
                targets.ReturnToPool();
                if (target != null) {
                    companionStateMachine.SetStateToken(CompanionState.AttackTarget, target);
                    ChangeState(CompanionState.AttackTarget);
                    return;
                }
            }
        }

        //------------------------------------
        // Default to following the player units
        //------------------------------------
        foreach (var playerUnit in GameUnit.playerUnits) {
            // Skips this companion and other bots, so only the first human player in the list is
            // followed.
            if (playerUnit == unit || playerUnit.isBot) {
                continue;
            }

            myRandomMoveOffset = (UnityEngine.Random.insideUnitSphere * 5);

            companionStateMachine.SetStateToken(CompanionState.FollowUnit, playerUnit);
            ChangeState(CompanionState.FollowUnit);
            return;
        }

        // we didn't make any decisions?
        deferToOtherStates = true;
    }

    protected virtual void OnMoveToLocationUpdate(CompanionState state)
    {
        // Always the Vector3 that ChangeState stored after snapping and the danger check.
        Vector3 location = (Vector3)companionStateMachine.GetStateToken(state);

        // Arrival means being within two radii of the point (radius 0.5 gives 1 unit). Otherwise
        // the state times out after 3 seconds, and either way control goes back to MakeDecision.
        if (GameUnit.GetRange(location, unit) < unit.radius * 2 || companionStateMachine.timeInCurrentState > 3.0f) {
            ChangeState(CompanionState.MakeDecision);
            return;
        }

        bool modified;
        // The danger check is repeated each tick, and an adjusted point is saved so later ticks
        // start from it.
        location = AI_DangerArea.GetSafePosition(unit.team, location, out modified);
        if (modified) {
            companionStateMachine.SetStateToken(state, location);
        }

        MoveToLocation(location, updateWhileMoving: true);
    }

    protected virtual void OnFollowUnitUpdate(CompanionState state)
    {
        // This local shadows the field: unit is the followed player here, while this.unit is the
        // companion.
        GameUnit unit = companionStateMachine.GetStateToken(state) as GameUnit;

        if (unit == null || !unit.isAlive) {
            ChangeState(CompanionState.MakeDecision);
            return;
        }

        Vector3 point = unit.transform.position;
        // When the leader moves inside a room with a camera spline, the companion aims 5 seconds
        // ahead. For example, velocity (2,0,0) gives a point 10 units ahead plus the random
        // offset, snapped to the navmesh.
        if (unit.isMoving && unit.room && unit.room.cameraSpline) {
            point = World.ClosestPointOnNavmesh(point + (unit.velocity * 5) + myRandomMoveOffset);
        }

        // Within 10 units the companion re-decides, so close following alternates between
        // MakeDecision and FollowUnit each tick.
        if (this.unit.mTransform.position.InRange(point, 10)) {
            ChangeState(CompanionState.MakeDecision);
            return;
        }

        MoveToLocation(point, updateWhileMoving: true);
    }

    protected virtual void OnRevivePlayerUpdate(CompanionState state)
    {
        // Token set by MakeDecision to the dead squad mate.
        var targetAlly = companionStateMachine.GetStateToken(state) as GameUnit;
        // The companion stops 1 unit inside the revive distance; with allyReviveDistance 4 it must
        // be within 3. Otherwise it heads to the ally's position plus a random offset of up to 1
        // unit.
        if (!this.unit.mTransform.position.InRange(targetAlly.mTransform.position, Game.dataModel.globals.allyReviveDistance - 1)) {
            companionStateMachine.SetStateToken(CompanionState.MoveToLocation, targetAlly.mTransform.position + UnityEngine.Random.insideUnitSphere);
            ChangeState(CompanionState.MoveToLocation);
        } else {
            if (targetAlly.isAlive) {
                ChangeState(CompanionState.MakeDecision);
            } else {
                // In range of a still-dead ally, it stays in RevivePlayer and reports Failure so
                // the tree's other branches run.
                deferToOtherStates = true;
            }
        }
    }

    protected virtual void OnDefendPointEnter(CompanionState state)
    {
        // The token is a random wait of 3 to 8 seconds, which the update compares against time in
        // state.
        companionStateMachine.SetStateToken(state, UnityEngine.Random.Range(3.0f, 8.0f));
    }

    protected virtual void OnDefendPointUpdate(CompanionState state)
    {
        float delay = (float)companionStateMachine.GetStateToken(state);
        if (companionStateMachine.timeInCurrentState > delay) {
            ChangeState(CompanionState.MakeDecision);
        }
    }

    protected virtual void OnAttackTargetEnter(CompanionState state)
    {
    }

    protected virtual void OnAttackTargetUpdate(CompanionState state)
    {
        var target = companionStateMachine.GetStateToken(state) as GameUnit;
        // Any target is dropped after 5 seconds in this state, so MakeDecision can re-pick a
        // nearer or different one.
        if (target == null || !target.isAlive || companionStateMachine.timeInCurrentState > 5.0f) {
            ChangeState(CompanionState.MakeDecision);
            return;
        }

        // Casting maxHealth to float keeps the ratio fractional.
        if ((this.unit.health / (float)this.unit.maxHealth) < LOW_HP_THRESHOLD_PERC) {
            ChangeState(CompanionState.MakeDecision);
            return;
        }

        var ability = this.unit.abilities.Find(q => q.HasBehavior(DataDrivenAbilityBehavior.Heal));
        if (ability != null) {
            // With no distance cap (-1) and line of sight required, zero results means the target
            // can't currently be hit from here, so the companion walks to it.
            var targets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, -1, useLineOfSight: true);
            var count = targets.Count;
            targets.ReturnToPool();
            if (count == 0) {
                companionStateMachine.SetStateToken(CompanionState.MoveToLocation, target.mTransform.position);
                ChangeState(CompanionState.MoveToLocation);
                return;
            }
        }

        // With a visible target in reach, Failure lets other tree branches use the ability.
        deferToOtherStates = true;
    }

    protected virtual void OnAvoidTargetUpdate(CompanionState state)
    {
    }

    protected virtual void OnAvoidDamageZonesEnter(CompanionState state)
    {
    }

    protected virtual void OnFleeEnter(CompanionState state)
    {
        // check if the threat is close
        {
            // Units within 100 of this unit, filtered by this unit's team with the false flag; the
            // first result's position becomes the MoveToLocation token.
            var targets = GameUnit.GetTargetsInRange(this.unit, 100, this.unit.team, false);
            if (targets.Count > 0) {
                companionStateMachine.SetStateToken(CompanionState.MoveToLocation, targets[0].mTransform.position);
                ChangeState(CompanionState.MoveToLocation);
            }

            // Returned to the pool only after the position has been copied into the token.
            targets.ReturnToPool();
        }
    }

    //------------------------------------
    // Events
    //------------------------------------
    protected virtual void OnQuickChatMsgRecieved(GameMessage msg)
    {
        var sender = msg.Get<GameUnit>(-1);
        var type = msg.Get<QuickChatMsgData.QuickChatMsgType>(-1);

        switch (type) {
            case QuickChatMsgData.QuickChatMsgType.ComeHere: {
                    // This goes through ChangeState, so the sender's position is snapped and
                    // danger-checked like any other move. Other message types are ignored.
                    companionStateMachine.SetStateToken(CompanionState.MoveToLocation, sender.transform.position);
                    ChangeState(CompanionState.MoveToLocation);
                }
                break;
        }
    }

    //------------------------------------
    // Behavior Tree
    //------------------------------------
    public override void AddBehavior(BehaviourTreeBuilder builder)
    {
        // if something is attacking us, we won't override the control of the fsm
        this.priority = -10;

        base.AddBehavior(builder);

        // The sequence holds one action, so its result is exactly what UpdateStateMachine returns.
        builder.Sequence(CHOOSE_ACTION);
        builder.Do(COMPANION_LOGIC, UpdateStateMachine);
        builder.End();
    }

    protected virtual BehaviourTreeStatus UpdateStateMachine(TimeData timeData)
    {
        // Runs one tick of the current state's actions, which may change state and set
        // deferToOtherStates.
        companionStateMachine.UpdateStateMachine();

        return (deferToOtherStates ? BehaviourTreeStatus.Failure : BehaviourTreeStatus.Success);
    }
}
