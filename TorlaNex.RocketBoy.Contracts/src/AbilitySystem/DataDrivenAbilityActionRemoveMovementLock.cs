using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Releases the unit's movement lock with the given key.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionRemoveMovementLock : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public string lockString { get; set; }
    }
}
