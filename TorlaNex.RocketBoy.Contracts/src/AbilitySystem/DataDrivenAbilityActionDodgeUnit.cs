using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Makes the unit dodge in a direction.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionDodgeUnit : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public UnitDirection direction { get; set; }

        [ProtoMember(2)]
        public float distance { get; set; }

        [ProtoMember(3)]
        public float speed { get; set; }
    }
}
