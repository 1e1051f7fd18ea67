/*
 * Bit flags for a unit; ImmuneToForcefulMovement, value 1, is the only one.
 */
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    [Flags]
    public enum UnitFlags
    {
        ImmuneToForcefulMovement = 1
    }
}
