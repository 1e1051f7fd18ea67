namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Where a targeter or action is centred.
    /// </summary>
    public enum DataDrivenAbilityTargetLocation
    {
        Origin,
        Self,
        Target,
        Projectile
    }
}
