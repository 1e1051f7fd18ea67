/*
 * Adds a behavior-tree branch that makes a unit flee when none of its usable abilities is ready.
 * The sequence checks NoAbilitiesReady first, and RunAway only runs if that check passes. RunAway
 * averages the positions of enemy units within retreatDistance and asks the A* pathfinder for a
 * random path starting at that average. It then moves the unit to the path's last point. Any
 * failure in either step fails the sequence, so the parent selector moves on to the next behavior.
 */
using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using Pathfinding;
using UnityEngine;

public class AI_AvoidCombatWhenPassive : AI_BehaviorBase
{
    public float retreatDistance = 10;

    public override void AddBehavior(BehaviourTreeBuilder builder)
    {
        builder.Sequence("AI_AvoidCombatWhenPassive");
        builder.Condition("NoAbilitiesReady", NoAbilitiesReady);
        builder.Do("RunAway", RunAway);
        builder.End();
    }

    protected virtual BehaviourTreeStatus RunAway(TimeData t)
    {
        // The enemy team defaults to LENGUANS, and only a LENGUANS unit switches to SUQUIS. Any
        // other team therefore treats LENGUANS as the enemy.
        Team target = Team.LENGUANS;

        // Set the retreat target
        if (unit.team == Team.LENGUANS)
            target = Team.SUQUIS;

        // Cache the enemies in radius
        var enemies = GameUnit.GetTargetsInRange(unit, retreatDistance, target, true);
        if (enemies.Count == 0)
            return BehaviourTreeStatus.Failure;

        // Find the avarage position of all enemies
        Vector3 ePos = Vector3.zero;
        for (int i = 0; i < enemies.Count; ++i)
        {
            ePos += enemies[i].mTransform.position;
        }

        ePos /= enemies.Count;
        // The pooled list goes back to the pool once averaging is done, so enemies must not be
        // read after this line.
        enemies.ReturnToPool();

        // The factor of 1000 turns retreatDistance into the pathfinder's integer length units.
        // WaitForPath blocks until the path is computed, which lets the result be read
        // synchronously.
        var point = RandomPath.Construct(ePos, (int)(1000 * retreatDistance));
        AstarPath.StartPath(point, true);
        AstarPath.WaitForPath(point);

        if (point.CompleteState == PathCompleteState.Complete && point.vectorPath.Count > 0)
            return MoveToLocation(point.vectorPath[point.vectorPath.Count - 1]);

        return BehaviourTreeStatus.Failure;
    }

    protected virtual bool NoAbilitiesReady(TimeData t)
    {
        // While the unit is stunned or cannot activate abilities, this returns false, so the unit
        // does not flee in that state.
        if (!unit.canActivateAbility || unit.isStunned)
            return false;

        bool found = false;
        for (int i = 0; i < unit.abilities.Count; ++i)
        {
            var ability = unit.abilities[i];

            if (ability.HasBehavior(DataDrivenAbilityBehavior.AUTO_ATTACK) ||
                ability.HasBehavior(DataDrivenAbilityBehavior.UNIT_MOVE_ABILITY))
                continue;

            if (ability.abilityState != GameUnitDataDrivenAbility.AbilityState.READY)
                continue;

            found = true;
            break;
        }

        // If there are no abilities, or only auto-attack and move abilities, found stays false and
        // the unit flees.
        return !found;
    }
}
