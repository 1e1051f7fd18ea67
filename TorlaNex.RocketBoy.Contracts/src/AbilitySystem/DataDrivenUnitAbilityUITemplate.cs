namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Which weapon HUD layout an ability shows; a HUD element is shown when its template matches.
    /// </summary>
    public enum DataDrivenUnitAbilityUITemplate
    {
    }
}
