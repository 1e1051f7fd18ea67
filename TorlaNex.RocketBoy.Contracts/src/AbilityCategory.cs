namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Category of an ability; no member is named by the code.
    /// </summary>
    public enum AbilityCategory
    {
    }
}
