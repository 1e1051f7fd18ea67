using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// After a delay, swaps the unit's skin for a while.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionSwapSkin : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public int skinId { get; set; }

        [ProtoMember(2)]
        public float delay { get; set; }

        [ProtoMember(3)]
        public float duration { get; set; }
    }
}
