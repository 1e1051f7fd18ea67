namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The serializer accepts 0 to 3 only. FriendsWithYou is an accepted friendship.
    /// </summary>
    public enum PlayerFriendshipStatus
    {
        PENDING = 0,
        ADDED = 1,
        BLOCKED = 2,
        MUTED = 3,
        FriendsWithYou = ADDED
    }
}
