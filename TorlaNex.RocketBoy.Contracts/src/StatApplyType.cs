namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Flat or percentage; the other names are the same two under the spellings the code uses.
    /// </summary>
    public enum StatApplyType
    {
        CONSTANT = 0,
        PERCENTAGE = 1,
        Add = CONSTANT,
        Additive = CONSTANT,
        Boost = CONSTANT,
        Percentage = PERCENTAGE,
        Multiplicative = PERCENTAGE
    }
}
