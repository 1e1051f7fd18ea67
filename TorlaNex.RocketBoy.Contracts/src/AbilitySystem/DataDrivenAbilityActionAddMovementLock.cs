using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Locks the unit's movement under a key.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionAddMovementLock : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string lockString { get; set; }
    }
}
