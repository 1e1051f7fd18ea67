namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// How a targeter float value is read from its minimum and maximum.
    /// </summary>
    public enum DataDrivenAbilityTargeterFloatValueMode
    {
        CONSTANT,
        RANDOM,
        CURVE
    }
}
