namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The serializer accepts 0 to 4 only.
    /// </summary>
    public enum PlayerFriendStatus
    {
        NONE = 0,
        PENDING = 1,
        ADDED = 2,
        BLOCKED = 3,
        MUTED = 4
    }
}
