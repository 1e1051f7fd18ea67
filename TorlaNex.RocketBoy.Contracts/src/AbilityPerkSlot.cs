using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A unit's perk slot; the code only casts slot numbers to it.
    /// </summary>
    [ProtoContract(EnumPassthru = true)]
    public enum AbilityPerkSlot
    {
    }
}
