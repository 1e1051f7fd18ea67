/*
 * Describes one leaderboard for protobuf-net and binary serialization: its id, its player count,
 * the start and end of its run, its type, the rewards it grants and free-form string pairs in
 * additionalInfo.
 */
using System;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class Leaderboard
    {
        [ProtoMember(1)]
        public string id { get; set; }
        
        [ProtoMember(2)]
        public int totalPlayers { get; set; }
        
        [ProtoMember(3)]
        public DateTime startTime { get; set; }
        
        [ProtoMember(4)]
        public DateTime endTime { get; set; }

        [ProtoMember(5)]
        public LeaderboardType type { get; set; }

        [ProtoMember(6)]
        public List<LeaderboardReward> rewards { get; set; }

        [ProtoMember(7)]
        public Dictionary<string, string> additionalInfo { get; set; }

        /// <summary>
        /// Creates rewards and additionalInfo empty so they are not null on a new instance.
        /// </summary>
        public Leaderboard()
        {
            this.additionalInfo = new Dictionary<string, string>();
            this.rewards = new List<LeaderboardReward>();
        }
    }
}
