using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Removes the stat changes of the ability's modifier with this name from the units that the
    /// targeter finds.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionRemoveModifier : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string modifierName { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityTargeter target { get; set; }
    }
}
