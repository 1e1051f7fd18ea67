namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Values are consecutive: loot code walks rarity ranges as ints, and tier N rolls up to N
    /// stats.
    /// </summary>
    public enum ItemRarity
    {
        Tier0 = 0,
        Ordinary = 1,
        Legendary = 2
    }
}
