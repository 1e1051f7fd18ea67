using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The range a stat of a LootTableItem is rolled in.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class LootTableItemStat
    {
        [ProtoMember(1)]
        public StatApplyType applyType { get; set; }

        [ProtoMember(2)]
        public UnitStatType stat { get; set; }

        [ProtoMember(3)]
        public float minValue { get; set; }

        [ProtoMember(4)]
        public float maxValue { get; set; }

        /// <summary>
        /// Fraction the rolled value may swing either way, e.g. 0.1 for up to 10%.
        /// </summary>
        [ProtoMember(5)]
        public float finalStatRandomization { get; set; }
    }
}
