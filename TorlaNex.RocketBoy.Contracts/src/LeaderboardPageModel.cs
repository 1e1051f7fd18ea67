/*
 * Protobuf contract naming a leaderboard and the start and end positions of the requested page.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class LeaderboardPageModel
    {
        [ProtoMember(1)]
        public string leaderboardId { get; set; }

        [ProtoMember(2)]
        public int start { get; set; }

        [ProtoMember(3)]
        public int end { get; set; }
    }
}
