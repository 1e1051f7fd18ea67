using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Extra data of a leaderboard; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class LeaderboardMetadata
    {
    }
}
