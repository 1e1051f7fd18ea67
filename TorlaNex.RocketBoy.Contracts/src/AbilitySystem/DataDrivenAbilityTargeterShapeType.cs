namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The area in which a targeter looks for units.
    /// </summary>
    public enum DataDrivenAbilityTargeterShapeType
    {
        CIRCLE,
        CONE,
        LINE,
        SPHERECAST,
        CUSTOM
    }
}
