namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The order in which a targeter ranks the units it found.
    /// </summary>
    public enum DataDrivenAbilityTargeterSortMethod
    {
        CLOSEST,
        FURTHEST,
        LOWESTHEALTH,
        HIGHESTHEALTH,
        BOSSESFIRST
    }
}
