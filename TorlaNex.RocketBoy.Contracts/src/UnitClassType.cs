using System;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Unit classes as flags; a unit may have several. Names the code spells two ways share one
    /// value.
    /// </summary>
    [Flags]
    public enum UnitClassType
    {
        Soldier = 1,
        Ranger = 2,
        VANGUARD = 4,
        DPS = 8,
        TANK = VANGUARD,
        SUPPORT = Ranger,
        MiniBoss = 64,
        Boss = 128,
        ArenaBoss = 256,
        Dps = DPS,
        Tank = TANK,
        Healer = SUPPORT,
        Miniboss = MiniBoss
    }
}
