namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Decides which object ItemInfo.GetItem returns. CRATE and PARTY_AURA are other spellings.
    /// </summary>
    public enum ItemType
    {
        Currency = 0,
        LootedItem = 1,
        ItemCrate = 2,
        PartyAura = 3,
        Medallion = 4,
        Mission = 5,
        PremiumRevive = 6,
        Skin = 7,
        Unit = 8,
        Ship = 9,
        LootTable = 10,
        CRATE = ItemCrate,
        PARTY_AURA = PartyAura
    }
}
