namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The serializer accepts 0 to 4 only; Offline is the same as OFFLINE.
    /// </summary>
    public enum PlayerOnlineStatus
    {
        OFFLINE = 0,
        IN_LOBBY = 1,
        IN_MATCHMAKING = 2,
        IN_MISSION = 3,
        IN_SINGLE_PLAYER_MISSION = 4,
        Offline = OFFLINE
    }
}
