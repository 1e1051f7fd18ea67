using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A requirement that a tracked value must meet before the ability may be used.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityEligibility
    {
        [ProtoMember(1)]
        public DataDrivenAbilityEligibleCondition condition { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityEligibleOperation operation { get; set; }

        [ProtoMember(3)]
        public float value { get; set; }

        [ProtoMember(4)]
        public StatApplyType valueType { get; set; }

        [ProtoMember(5)]
        public bool resetOnUse { get; set; }

        [ProtoMember(6)]
        public bool abilitiesShareTracking { get; set; }
    }
}
