/*
 * Records one player's entry on a leaderboard, tying a score and a rank position to a player id
 * and display name. It refers to its Leaderboard through leaderboardId rather than holding the
 * object.
 */
using System;

using TorlaNex.RocketBoy.Utilities;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class LeaderboardScore
    {
        [ProtoMember(1)]
        public string leaderboardId { get; set; }
        
        [ProtoMember(2)]
        public string playerId { get; set; }
        
        [ProtoMember(3)]
        public string playerDisplayName { get; set; }
        
        [ProtoMember(4)]
        public int score { get; set; }
        
        [ProtoMember(5)]
        public int position { get; set; }
    }
}
