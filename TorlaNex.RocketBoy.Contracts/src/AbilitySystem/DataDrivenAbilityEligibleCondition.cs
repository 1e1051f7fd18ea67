namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The value an eligibility requirement tracks.
    /// </summary>
    public enum DataDrivenAbilityEligibleCondition
    {
        RemainingFlatHealth,
        SetTargetInRange,
        TargetCountInRange,
        TotalDamageDealt,
        TotalDamageTaken,
        UnitInRangeDiedOnOppTeam,
        UnitInRangeDiedOnSameTeam
    }
}
