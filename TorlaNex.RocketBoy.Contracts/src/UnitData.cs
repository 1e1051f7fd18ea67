/*
 * Holds one unit's data as a protobuf message, with each property stored under its ProtoMember
 * number, so renumbering or reusing a number breaks data already saved or sent. The constructor
 * makes every list empty rather than null, and ToString builds a short label from the inherited id
 * and the name.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A unit type from the game data: hireable crew and enemies alike.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class UnitData : PurchasableItem
    {
        [ProtoMember(1)]
        public string name { get; set; }

        [ProtoMember(2)]
        public string description { get; set; }

        [ProtoMember(3)]
        public bool npc { get; set; }

        [ProtoMember(4)]
        public UnitAffiliation affiliation { get; set; }

        [ProtoMember(5)]
        public ObjectClassification unitClass { get; set; }

        [ProtoMember(6)]
        public int abilityQueueSize { get; set; }

        [ProtoMember(7)]
        public List<int> abilities { get; set; }

        [ProtoMember(8)]
        public List<int> lootTables { get; set; }

        [ProtoMember(9)]
        public List<SkinData> skins { get; set; }

        [ProtoMember(10)]
        public UnitClassType classType { get; set; }

        [ProtoMember(11)]
        public WorldZone associatedZones { get; set; }

        [ProtoMember(12)]
        public bool enabled { get; set; }

        [ProtoMember(13)]
        public bool wormholeUnit { get; set; }

        /// <summary>
        /// A list of pairs, not a dictionary, so order is kept and one stat may appear more than
        /// once; nothing here merges duplicates.
        /// </summary>
        [ProtoMember(14)]
        public List<KeyValuePair<UnitStatType, float>> baseStats { get; set; }

        [ProtoMember(15)]
        public bool hiredByDefault { get; set; }

        [ProtoMember(16)]
        public UnitFlags unitFlags { get; set; }

        public UnitData()
        {
            this.abilities = new List<int>();
            this.lootTables = new List<int>();
            this.skins = new List<SkinData>();
            this.baseStats = new List<KeyValuePair<UnitStatType, float>>();
        }

        /// <summary>
        /// A unit with id 7 and name Scout prints as 7: Scout.
        /// </summary>
        public override string ToString()
        {
            return $"{this.id}: {this.name}";
        }
    }
}
