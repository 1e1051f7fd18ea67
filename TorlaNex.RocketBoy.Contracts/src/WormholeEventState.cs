/*
 * Tracks one wormhole event for protobuf-net. It holds enabled, active and completed flags, a star
 * goal alongside the current star count, a duration and start and end dates, and the missions and
 * zone it is tied to. The constructor creates associatedMissions empty, while associatedZones is a
 * single WorldZone value.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class WormholeEventState
    {
        [ProtoMember(1)]
        public bool enabled { get; set; }
        
        [ProtoMember(2)]
        public bool active { get; set; }

        [ProtoMember(3)]
        public bool completed { get; set; }
        
        [ProtoMember(4)]
        public int starGoal { get; set; }
        
        [ProtoMember(5)]
        public int starCount { get; set; }
        
        [ProtoMember(6)]
        public int durationInHours { get; set; }

        [ProtoMember(7)]
        public DateTime startDate { get; set; }
        
        [ProtoMember(8)]
        public DateTime endDate { get; set; }

        [ProtoMember(9)]
        public List<string> associatedMissions { get; set; }

        [ProtoMember(10)]
        public WorldZone associatedZones { get; set; }

        public WormholeEventState()
        {
            this.associatedMissions = new List<string>();
        }
    }
}
