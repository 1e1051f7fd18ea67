/*
 * Describes a planet for protobuf-net: its id, its name, whether players can see it, a prefab
 * name, and two int lists, requiredPlanets and levels, that the constructor creates empty.
 */
using System.Collections.Generic;

using TorlaNex.RocketBoy.Utilities;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class PlanetData
    {
        [ProtoMember(1)]
        public int id { get; set; }
        
        [ProtoMember(2)]
        public string name { get; set; }
        
        [ProtoMember(3)]
        public bool visibleToPlayer { get; set; }
        
        [ProtoMember(4)]
        public List<int> requiredPlanets { get; set; }
        
        [ProtoMember(5)]
        public List<int> levels { get; set; }

        [ProtoMember(6)]
        public string prefabName { get; set; }

        public PlanetData()
        {
            this.requiredPlanets = new List<int>();
            this.levels = new List<int>();
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.id, this.name);
        }
    }
}
