using System;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Directions as flags, e.g. the sides a unit is immune to hits from.
    /// </summary>
    [Flags]
    public enum UnitDirection
    {
        forwards = 1,
        backwards = 2,
        left = 4,
        right = 8
    }
}
