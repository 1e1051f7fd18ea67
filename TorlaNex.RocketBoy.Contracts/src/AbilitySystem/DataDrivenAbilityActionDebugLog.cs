using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Writes a message to the ability log.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionDebugLog : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string message { get; set; }
    }
}
