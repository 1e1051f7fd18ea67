using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// One rolled stat of a looted item.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class LootedItemStat
    {
        [ProtoMember(1)]
        public StatApplyType applyType { get; set; }

        [ProtoMember(2)]
        public UnitStatType stat { get; set; }

        [ProtoMember(3)]
        public float value { get; set; }
    }
}
