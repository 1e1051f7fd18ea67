using System;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Slots as flags, so the equip menu can match items with HasFlag. Backpack is the party aura
    /// slot.
    /// </summary>
    [Flags]
    public enum EquipmentSlotType
    {
        Headgear = 1,
        Armor = 2,
        Belt = 4,
        Pack = 8,
        Crewmate = 16,
        CurrencyPowerUp = 32,
        PartyAura = 64,
        Backpack = PartyAura
    }
}
