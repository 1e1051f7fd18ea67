using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// After a delay, makes one of the unit's abilities the primary one in place of another, for a
    /// while when a duration is set.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionSwapAbility : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public int targetAbilityId { get; set; }

        [ProtoMember(2)]
        public int swapAbilityId { get; set; }

        [ProtoMember(3)]
        public float delay { get; set; }

        [ProtoMember(4)]
        public float duration { get; set; }
    }
}
