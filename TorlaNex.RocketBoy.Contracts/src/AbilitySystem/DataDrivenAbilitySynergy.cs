using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A synergy ability that comes with an ability, as a secondary ability.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilitySynergy
    {
        [ProtoMember(1)]
        public int synergyAbilityId { get; set; }
    }
}
