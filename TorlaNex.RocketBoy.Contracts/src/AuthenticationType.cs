namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// How a client signs in; sent as the first Auth parameter.
    /// </summary>
    public enum AuthenticationType
    {
        DeviceId = 0,
        UsernamePassword = 1,
        LinkId = 2
    }
}
