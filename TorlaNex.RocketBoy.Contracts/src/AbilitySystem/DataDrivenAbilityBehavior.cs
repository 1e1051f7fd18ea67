/*
 * Describes how an ability behaves as bit flags, one bit per meaning from bit 0 to bit 29, so
 * several combine in one value.
 */
using System;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Flags that say how an ability behaves; the code tests them with masks and HasFlag.
    /// Names that the code spells several ways share one bit.
    /// </summary>
    [Flags]
    [ProtoContract(EnumPassthru = true)]
    public enum DataDrivenAbilityBehavior
    {
        /// <summary>
        /// EnumPassthru makes protobuf-net write the plain integer, so unnamed combinations survive
        /// serialization; moving a bit changes what stored abilities mean.
        /// </summary>
        AbilityIsAttack = 1 << 0,
        AI_USES_ULTS = 1 << 1,
        ALWAYS_SECONDARY = 1 << 2,
        Aura = 1 << 3,
        /// <summary>
        /// An alias is the same bit, so HasFlag(BEHAVIOR_AURA) and HasFlag(Aura) always agree.
        /// </summary>
        BEHAVIOR_AURA = Aura,
        AUTO_ATTACK = 1 << 4,
        AutomaticCast = 1 << 5,
        BEHAVIOR_SWAPPABLE = 1 << 6,
        BEHAVIOR_WEAPON = 1 << 7,
        Shooting = BEHAVIOR_WEAPON,
        BlockedByRoot = 1 << 8,
        CHANNELED = 1 << 9,
        ChargesCurrentStacks = 1 << 10,
        ControllableItemAbility = 1 << 11,
        Heal = 1 << 12,
        Hidden = 1 << 13,
        InherentAttack = 1 << 14,
        BasicAttack = InherentAttack,
        ItemAbility = 1 << 15,
        MovementLockedException = 1 << 16,
        OverHeat = 1 << 17,
        OVERHEAT = OverHeat,
        UNIT_OVERHEAT_ABILITY = OverHeat,
        PASSIVE_STATUS = 1 << 18,
        QUEUEABLE = 1 << 19,
        RegeneratingMagazine = 1 << 20,
        REGENERATING_MAGAZINE = RegeneratingMagazine,
        RequiresCast = 1 << 21,
        SYNERGY_TRIGGERER = 1 << 22,
        SynergyAbility = 1 << 23,
        Synergy = SynergyAbility,
        TargetedEntity = 1 << 24,
        TargetedPosition = 1 << 25,
        ToggleWhenActive = 1 << 26,
        ToggleWhenTooFar = 1 << 27,
        UNIT_MOVE_ABILITY = 1 << 28,
        /// <summary>
        /// Bit 30 is the last one that keeps the int positive; 1 &lt;&lt; 31 is negative.
        /// </summary>
        UNSLOTTED = 1 << 29
    }
}
