using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Chance that a unit class drops loot of one rarity, as a fraction (0.25 is 25%).
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class LootDropChance
    {
        [ProtoMember(1)]
        public ItemRarity rarity { get; set; }

        [ProtoMember(2)]
        public float dropChance { get; set; }
    }
}
