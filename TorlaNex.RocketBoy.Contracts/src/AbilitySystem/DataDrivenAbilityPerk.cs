using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A bonus that each upgrade of a unit's perk slot adds to one value of an ability.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityPerk
    {
        [ProtoMember(1)]
        public AbilityPerkSlot slot { get; set; }

        [ProtoMember(2)]
        public AbilityPerkType type { get; set; }

        [ProtoMember(3)]
        public StatApplyType applyType { get; set; }

        [ProtoMember(4)]
        public float value { get; set; }
    }
}
