using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Reapplies a modifier at a fixed point every tick for a while.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionCreateModifierArea : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityActionApplyModifier applyAction { get; set; }

        [ProtoMember(2)]
        public float duration { get; set; }

        [ProtoMember(3)]
        public float tickRate { get; set; }
    }
}
