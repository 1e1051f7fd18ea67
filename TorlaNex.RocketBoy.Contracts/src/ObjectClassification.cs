namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The serializer writes these as 0 to 4, so they keep those values.
    /// </summary>
    public enum ObjectClassification
    {
        Player = 0,
        Fighter = 1,
        Bomber = 2,
        Defensive = 3,
        Interceptor = 4
    }
}
