using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Sets an integer animator parameter, and back to 0 after the duration when there is one.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionAnimationParameterAction : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string parameterName { get; set; }

        [ProtoMember(2)]
        public int parameterValue { get; set; }

        [ProtoMember(3)]
        public float duration { get; set; }
    }
}
