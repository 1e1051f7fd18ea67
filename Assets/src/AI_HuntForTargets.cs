/*
 * Builds a selector that chases the nearest target of the first ready ability. Each ability
 * without entity or position targeting gets a sequence of two steps, checked in ascending
 * priorityOffset order. The first step succeeds only when the ability is READY. The second finds
 * the nearest target within the agro distance and walks to a standoff point at the ability's
 * range. A branch fails when its unit is already in range or at the standoff point, and the
 * selector then tries the next ability.
 */
using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

public class AI_HuntForTargets : AI_BehaviorBase
{
    public float agroDistance = 16.0f;
    public bool recheckWhileMoving = true;

    public override void AddBehavior(BehaviourTreeBuilder builder)
    {
        base.AddBehavior(builder);

        PooledList<GameUnitDataDrivenAbility> abilities = unit.abilities.ToPooledList();
        // Ascending priorityOffset, so the ability with the lowest offset is tried first.
        abilities.Sort((x, y) => x.abilityData.priorityOffset.CompareTo(y.abilityData.priorityOffset));

        builder.Selector("AI_HuntForTargets");

        for (int i = 0; i < abilities.Count; ++i) {
            GameUnitDataDrivenAbility ability = abilities[i];
            if (ability.HasBehavior(DataDrivenAbilityBehavior.TargetedEntity) || ability.HasBehavior(DataDrivenAbilityBehavior.TargetedPosition)) {
                continue;
            }

            builder.Sequence(ability.abilityName);
            // ability is declared inside the loop, so each lambda captures its own ability rather
            // than the last one.
            builder.Do("READY", (TimeData t) => CheckIfReady(ability));
            builder.Do("MOVETO_TARGET", (TimeData t) => MoveToNearestTarget(ability));
            builder.End();
        }

        builder.Condition("NO_TARGETS", (TimeData t) => false);
        builder.End();

        // Only the list goes back to the pool; the node lambdas hold the abilities themselves.
        abilities.ReturnToPool();
    }

    protected virtual BehaviourTreeStatus CheckIfReady(GameUnitDataDrivenAbility ability)
    {
        return ability.abilityState == GameUnitDataDrivenAbility.AbilityState.READY ? BehaviourTreeStatus.Success : BehaviourTreeStatus.Failure;
    }

    protected virtual BehaviourTreeStatus MoveToNearestTarget(GameUnitDataDrivenAbility ability)
    {
        // If we are already moving towards someone, we don't need to recheck.
        if (this.unit.isMoving && !recheckWhileMoving) {
            return BehaviourTreeStatus.Continue;
        }

        // Per-ability reach, for example 16 plus an offset of 4 gives a search radius of 20.
        float agroDistance = (this.agroDistance + ability.abilityData.agroDistanceOffset);
        var   targets = ability.GetTargets(ability.abilityData.defaultTargeter, null, -1, agroDistance);
        if (targets.Count > 0) {
            var dummyPos = targets[0].mTransform.position;
            var dirToTarget = mTransform.position - dummyPos;

            float range = ability.GetFloatValue(ability.abilityData.defaultTargeter.targeterShape.range);
            // Compares squared distance against range squared plus radius. With range 5 and radius
            // 1, anything closer than the square root of 26 (about 5.1) counts as in range.
            if (dirToTarget.sqrMagnitude < (range * range) + unit.radius) {
                return BehaviourTreeStatus.Failure;
            }

            // Standoff distance is range minus both radii, never below their sum. Range 5 with
            // radii 1 and 1 places the point 3 units from the target, on the side facing this
            // unit.
            range -= (unit.radius + targets[0].radius);
            range = UnityEngine.Mathf.Max(unit.radius + targets[0].radius, range);
            dummyPos += dirToTarget.normalized * range;
            // Already standing at the standoff point also fails, so no zero-length move is issued.
            if (mTransform.position.InRange(dummyPos, unit.radius)) {
                return BehaviourTreeStatus.Failure;
            }

            return MoveToLocation(dummyPos, recheckWhileMoving);
        }

        return BehaviourTreeStatus.Failure;
    }
}
