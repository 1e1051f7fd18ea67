/*
 * Lists what a special data entry tunes, numbered implicitly from 0 in alphabetical order.
 */
namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// What a special data entry of an ability tunes.
    /// </summary>
    public enum DataDrivenAbilitySpecialDataType
    {
        /// <summary>
        /// An entry stores this as a number, so inserting a name shifts every later meaning;
        /// TickRate is 20.
        /// </summary>
        ActivationChance,
        ActiveDuration,
        CastTime,
        ChannelingRandomness,
        ChargeDelayRandomness,
        Duration,
        HasSplashDamage,
        InitialTime,
        MagazineMaximum,
        MagazineRegenRate,
        OUTBURST_CHANCE,
        OverHeatRate,
        PER_SHOT_OVERHEAT,
        PostOverheatDissipationDelay,
        PostOverheatDissipationRate,
        PreOverheatDissipationDelay,
        PreOverheatDissipationRate,
        StacksAddedPerCast,
        StacksToAddDelay,
        SYNERGY_MULTIPLIER,
        TickRate
    }
}
