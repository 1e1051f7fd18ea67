using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Zones a unit belongs to, as flags; the values come from the game data.
    /// </summary>
    [ProtoContract(EnumPassthru = true)]
    [Flags]
    public enum WorldZone
    {
    }
}
