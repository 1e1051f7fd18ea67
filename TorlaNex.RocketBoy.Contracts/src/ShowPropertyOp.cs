namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Comparison a ShowPropertyBoolAttribute applies to decide whether a member is drawn.
    /// </summary>
    public enum ShowPropertyOp
    {
        Equals = 0,
        NotEqual = 1,
        GreaterThan = 2,
        LessThan = 3
    }
}
