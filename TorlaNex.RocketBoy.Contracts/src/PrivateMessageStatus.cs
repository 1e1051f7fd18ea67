namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// State of a private message; no member is named by the code.
    /// </summary>
    public enum PrivateMessageStatus
    {
    }
}
