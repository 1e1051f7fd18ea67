using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Runs another action after a delay.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionDelayedAction : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityActionBase action { get; set; }

        [ProtoMember(2)]
        public float delay { get; set; }
    }
}
