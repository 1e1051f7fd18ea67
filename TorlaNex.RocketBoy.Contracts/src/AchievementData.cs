/*
 * Serializable description of an achievement. protobuf-net identifies fields on the wire by the
 * numbers 1 to 7, so renumbering a member breaks data that was already stored or sent. A new
 * instance starts with empty, non-null platformIdentifiers and rewards. ToString gives "id: name",
 * for example "7: Pilot".
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class AchievementData
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public string name { get; set; }

        [ProtoMember(3)]
        public int requiredCompletedAchievement { get; set; }

        [ProtoMember(4)]
        public bool isIncremental { get; set; }

        [ProtoMember(5)]
        public int maxProgress { get; set; }

        [ProtoMember(6)]
        public Dictionary<ThirdPartyIdentifiers, string> platformIdentifiers { get; set; }

        [ProtoMember(7)]
        public List<PurchaseCost> rewards { get; set; }

        public AchievementData()
        {
            this.platformIdentifiers = new Dictionary<ThirdPartyIdentifiers, string>();
            this.rewards = new List<PurchaseCost>();
        }

        public override string ToString()
        {
            return $"{this.id}: {this.name}";
        }
    }
}
