namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Target ordering; no member is named by the code.
    /// </summary>
    public enum TargetingSortingType
    {
    }
}
