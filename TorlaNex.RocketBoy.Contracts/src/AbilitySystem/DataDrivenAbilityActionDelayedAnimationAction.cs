using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Runs another action when the named animation event arrives, or at the timeout.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionDelayedAnimationAction : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityActionBase action { get; set; }

        [ProtoMember(2)]
        public string animationEventName { get; set; }

        [ProtoMember(3)]
        public float timeout { get; set; }
    }
}
