using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Runs an action when the ability fires the given event.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionCallback
    {
        [ProtoMember(1)]
        public DataDrivenAbilityEvent triggerEvent { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityActionBase callback { get; set; }
    }
}
