using System;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Teams as flags, so a target filter can combine them. LENGUANS are the allies and SUQUIS and
    /// Red the enemies.
    /// </summary>
    [Flags]
    public enum Team
    {
        Neutral = 0,
        Self = 1,
        Ally = 2,
        Enemy = 4,
        All = Self | Ally | Enemy,
        ENEMY = Enemy,
        Red = Enemy,
        LENGUANS = Ally,
        SUQUIS = Enemy
    }
}
