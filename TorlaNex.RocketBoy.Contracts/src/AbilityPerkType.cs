namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The ability value a perk changes.
    /// </summary>
    public enum AbilityPerkType
    {
        Value = 0,
        Cooldown = 1,
        Duration = 2,
        MaxTargets = 3,
        RehitChance = 4
    }
}
