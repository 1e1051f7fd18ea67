/*
 * Protobuf data for one ability action's settings. The member numbers 1 to 5 mark each field in
 * serialized form, so changing or reusing a number stops data already written from reading back
 * correctly.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Finds targets and spreads the ability's visual effects over them.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionSetTargets : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargeter targeter { get; set; }

        [ProtoMember(2)]
        public bool fireVfxEvent { get; set; }

        [ProtoMember(3)]
        public int minVfxEventCount { get; set; }

        [ProtoMember(4)]
        public int maxTargetHitCount { get; set; }

        [ProtoMember(5)]
        public float vfxDelay { get; set; }
    }
}
