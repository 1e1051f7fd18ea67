using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Keeps the unit turned toward a target for a while.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionLookAt : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargeter lookTargeter { get; set; }

        [ProtoMember(2)]
        public float duration { get; set; }
    }
}
