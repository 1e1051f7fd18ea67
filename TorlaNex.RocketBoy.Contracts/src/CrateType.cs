namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Kind of crate; no member is named by the code.
    /// </summary>
    public enum CrateType
    {
    }
}
