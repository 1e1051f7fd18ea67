using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Applies the ability's modifier with this name to the units that the targeter finds.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionApplyModifier : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string modifierName { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityTargeter target { get; set; }
    }
}
