/*
 * Describes a queued group as protobuf fields 1 to 5: its Guid, two member lists, and its queued
 * and full flags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A group of players queueing for a mission together.
    /// </summary>
    [ProtoContract]
    public class MatchmakingQueueGroup
    {
        [ProtoMember(1)]
        public Guid id { get; set; }

        [ProtoMember(2)]
        public List<string> memberPlayerIds { get; set; }

        [ProtoMember(3)]
        public List<string> memberDisplayNames { get; set; }

        [ProtoMember(4)]
        public bool isQueued { get; set; }

        [ProtoMember(5)]
        public bool isFull { get; set; }

        public MatchmakingQueueGroup()
        {
            // Both member lists start empty, so a new group can be filled without null checks.
            this.memberPlayerIds = new List<string>();
            this.memberDisplayNames = new List<string>();
        }
    }
}
