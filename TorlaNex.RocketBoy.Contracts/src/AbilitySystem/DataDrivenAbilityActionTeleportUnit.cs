using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Teleports the caster or the targets to each target in turn, and back when asked.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionTeleportUnit : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargeter targeter { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityTargetLocation targetToTeleport { get; set; }

        [ProtoMember(3)]
        public float durationPerTarget { get; set; }

        [ProtoMember(4)]
        public bool returnToPosition { get; set; }
    }
}
