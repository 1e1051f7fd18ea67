using FluentBehaviourTree;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using UnityEngine;

public class AI_BasicAbilityUser : AI_BehaviorBase
{
    public bool simultaneousAbilities;

    public override void AddBehavior(BehaviourTreeBuilder builder)
    {
        base.AddBehavior(builder);
        builder.Selector("AI_BasicAbilityUser");
        DefineAbilitySelector(builder);

        // Fail node for some reason
        builder.Condition(string.Empty, t => false);
        builder.End();
    }

    protected virtual void DefineAbilitySelector(BehaviourTreeBuilder builder)
    {
        // The abilities are read once, when the tree is built, so abilities added later do not get
        // sequences until the tree is rebuilt.
        var abilities = unit.abilities.ToPooledList();
        abilities.Sort(CompareAbilities);
        for (int i = 0; i < abilities.Count; ++i)
        {
            var ability = abilities[i];

            // Don't take into account move abilities
            // Or secondary abilities the AI is not allowed to use
            if (ability.HasBehavior(DataDrivenAbilityBehavior.AUTO_ATTACK) ||
                ability.HasBehavior(DataDrivenAbilityBehavior.UNIT_MOVE_ABILITY) ||
            (ability.isSecondaryAbility && !ability.HasBehavior(DataDrivenAbilityBehavior.AI_USES_ULTS)))
                continue;

            CreateSequenceForAbility(builder, ability);
        }
    }

    /// <summary>
    /// Comparison to prioritize abilities that are offenset in priority, and abilities with more range
    /// </summary>
    protected virtual int CompareAbilities(GameUnitDataDrivenAbility x, GameUnitDataDrivenAbility y)
    {
        // A lower priorityOffset sorts first; ties put the longer-range ability first.
        var offset = x.abilityData.priorityOffset.CompareTo(y.abilityData.priorityOffset);

        if(offset == 0)
        {
            // This one is x, so do it the positive way
            var xRange = x.GetFloatValue(x.abilityData.defaultTargeter.targeterShape.range);
            // Both ranges are read through x, so y's range value goes through x's GetFloatValue.
            var yRange = x.GetFloatValue(y.abilityData.defaultTargeter.targeterShape.range);
            return yRange.CompareTo(xRange);
        }

        return offset;
    }

    protected virtual void CreateSequenceForAbility(BehaviourTreeBuilder builder, GameUnitDataDrivenAbility ability)
    {
        builder.Sequence(ability.abilityName);
        builder.Condition("CHECK_CAST_STATE", CanCastAbilities);
        builder.Condition("CHECK_SECONDARY", t => { return !ability.isSecondaryAbility || ability.HasBehavior(DataDrivenAbilityBehavior.AI_USES_ULTS); });

        if (ability.HasBehavior(DataDrivenAbilityBehavior.UNIT_OVERHEAT_ABILITY))
        {
            builder.Condition("CHECK_OVERHEAT", t =>
            {
                return CheckOverheat(ability);
            });
        }

        // Targets are checked both before and after moving because the move can leave them out of
        // range.
        builder.Do("CHECK_TARGETS", t => TargetsInRangeOfAbility(ability));
        builder.Do("MOVE_TO_RANGE", t => MoveIntoAbilityCastLocation(ability));
        builder.Do("CHECK_TARGETS", t => TargetsInRangeOfAbility(ability));
        builder.Do("LOOK_AT_TARGET", t => LookAtAbilityTarget(ability));
        builder.Do("CAST_ABILITY", t => ExecuteAbility(ability));
        builder.End();
    }

    protected virtual bool CheckOverheat(GameUnitDataDrivenAbility ability)
    {
        // Overheat is enabled if the next shot will overheat it
        // Once overheat has been reached, only cast if the outburst is enabled, as 
        // the unit should wait until it is fully cooled
        if(ability.overheatValue + ability.GetSpecialData(DataDrivenAbilitySpecialDataType.PER_SHOT_OVERHEAT) >= 1)
        {
            // Clamped so a chance of zero or below never fires once overheat is reached, and one
            // or above always does.
            var chance = Mathf.Clamp01(ability.GetSpecialData(DataDrivenAbilitySpecialDataType.OUTBURST_CHANCE));
            return chance > 0 && Random.value <= chance;
        }

        return true;
    }

    protected virtual bool CanCastAbilities(TimeData t)
    {
        if (!unit.canActivateAbility || unit.isStunned)
            return false;

        // When simultaneous casting is off, one primary ability that is starting, casting or
        // active blocks every other one.
        if (!simultaneousAbilities)
        {
            for (int i = 0; i < unit.abilities.Count; ++i)
            {
                var ability = unit.abilities[i];
                if (ability.HasBehavior(DataDrivenAbilityBehavior.AUTO_ATTACK) ||
                    ability.HasBehavior(DataDrivenAbilityBehavior.UNIT_MOVE_ABILITY))
                    continue;

                if (ability.isSecondaryAbility)
                    continue;

                switch (ability.abilityState)
                {
                    case GameUnitDataDrivenAbility.AbilityState.STARTING:
                    case GameUnitDataDrivenAbility.AbilityState.CASTING:
                    case GameUnitDataDrivenAbility.AbilityState.ACTIVE:
                        // If we don't want to cast two abilities at once, return false if there is one that is not ready nor cooldown
                        return false;
                }
            }
        }

        return true;
    }
}
