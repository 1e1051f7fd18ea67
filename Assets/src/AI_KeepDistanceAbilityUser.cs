/*
 * Adds a distance-keeping step to the basic ability user. After the base ability nodes,
 * KeepDistance takes each configured ability id and moves to the midpoint of that ability's range
 * from the nearest enemy within 15 units, facing that enemy. Update separately feeds an animator
 * parameter with how far the movement points forward.
 */
using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;

public class AI_KeepDistanceAbilityUser : AI_BasicAbilityUser
{
    /// <summary>
    /// Ability ids handled by KeepDistance; while empty, it returns Success without moving.
    /// </summary>
    public int[] activeAbilities = new int[0];

    private const string NODE_NAME = "AI_KeepDistance.";
    private const string KEEP_DISTANCE = "AI_KeepDistance.KEEP_DISTANCE_SELECTOR";

    protected override void DefineAbilitySelector(BehaviourTreeBuilder builder)
    {
        base.DefineAbilitySelector(builder);
        // Appended after the base selector's nodes, so it is a later alternative to them.
        builder.Do(KEEP_DISTANCE, KeepDistance);
    }

    private Animator animator;

    protected virtual void Update()
    {
        // The animator is resolved lazily, once the unit has a skin, and then cached.
        if (!animator) {
            if (!unit.skin) {
                return;
            }

            animator = unit.skin.gameObject.GetComponent<Animator>();
            if (!animator) {
                return;
            }
        }

        // 1 means moving forward, -1 backward, and 0 strafing or standing, since a zero velocity
        // normalizes to zero.
        float dot = Vector3.Dot(unit.velocity.normalized, unit.transform.forward);
        dot = Mathf.Clamp(dot, -1f, 1f);
        animator.SetFloat("Movement", dot);
    }

    private BehaviourTreeStatus KeepDistance(TimeData arg1)
    {
        for (int i = 0; i < activeAbilities.Length; ++i) {
            var ability = unit.abilities.Find(a => a.abilityData.id == activeAbilities[i]);
            var agroDistance = ability.abilityData.defaultTargeter.targeterShape.range;

            // Midpoint of the range, for example min 4 and max 10 give 7.
            var distance = (agroDistance.minValue + agroDistance.maxValue) / 2.0f;

            var closestThreat = FindNearestThreat();
            if (!closestThreat) {
                return BehaviourTreeStatus.Failure;
            }

            unit.FocusTarget(closestThreat.mTransform, 2f);

            // A point at that distance from the threat, along the line from the threat through
            // this unit.
            var pos = closestThreat.mTransform.position + (unit.mTransform.position - closestThreat.mTransform.position).normalized * distance;
            if (MoveToLocation(pos, true) == BehaviourTreeStatus.Failure) {
                return BehaviourTreeStatus.Failure;
            }
        }

        return BehaviourTreeStatus.Success;
    }

    private GameUnit FindNearestThreat()
    {
        return GameUnit.GetClosestInRange(unit.mTransform.position, 15, TorlaNex.RocketBoy.Contracts.Team.ENEMY);
    }
}
