namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Kind of targeting; no member is named by the code.
    /// </summary>
    public enum TargetingType
    {
    }
}
