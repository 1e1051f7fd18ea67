/*
 * Carries server-wide state in one protobuf-net message: a count of online players and the current
 * leaderboards, a list the constructor creates empty.
 */
using System.Collections.Generic;

using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class GlobalGameState
    {
        [ProtoMember(1)]
        public int playersOnline { get; set; }

        [ProtoMember(2)]
        public List<Leaderboard> currentLeaderboards { get; set; }

        public GlobalGameState()
        {
            this.currentLeaderboards = new List<Leaderboard>();
        }
    }
}
