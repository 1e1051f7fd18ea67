/*
 * Protobuf-serializable daily reward holding an id, a name and the ItemInfo entries it grants.
 * rewards starts empty rather than null, and ToString gives "id: name".
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class DailyReward
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public string name { get; set; }

        [ProtoMember(3)]
        public List<ItemInfo> rewards { get; set; }

        public DailyReward()
        {
            this.rewards = new List<ItemInfo>();
        }

        public override string ToString()
        {
            return $"{this.id}: {this.name}";
        }
    }
}
