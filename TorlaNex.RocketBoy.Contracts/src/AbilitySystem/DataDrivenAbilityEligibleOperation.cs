using System;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// How a tracked value is compared with a requirement; equal combines with less or greater.
    /// </summary>
    [Flags]
    [ProtoContract(EnumPassthru = true)]
    public enum DataDrivenAbilityEligibleOperation
    {
        IsEqualTo = 1 << 0,
        IsGreaterThan = 1 << 1,
        IsLessThan = 1 << 2
    }
}
