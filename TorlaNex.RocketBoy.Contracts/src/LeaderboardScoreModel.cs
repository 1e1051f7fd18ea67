/*
 * Protobuf contract pairing a leaderboard id with a score.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class LeaderboardScoreModel
    {
        [ProtoMember(1)]
        public string leaderboardId { get; set; }

        [ProtoMember(2)]
        public int score { get; set; }
    }
}
