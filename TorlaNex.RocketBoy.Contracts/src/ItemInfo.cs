/*
 * Describes one reward or loot entry by its type plus an id or a currency amount, and resolves it
 * against GameMetaData into the object it stands for. The four-argument GetItem switches on
 * itemType. Most cases look the id up in one of the metadata dictionaries and give null when it is
 * missing. Currency builds a fresh PurchaseCost. The two loot cases draw a random unit level and
 * create a looted item, and LootTable also draws a random rarity. The result is typed object, so
 * callers must check its runtime type.
 */
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class ItemInfo
    {
        [ProtoMember(1)]
        public ItemType itemType { get; set; }

        /// <summary>
        /// itemId is read by every GetItem case except Currency and PremiumRevive, and for Skin it
        /// packs two ids.
        /// </summary>
        [ProtoMember(2)]
        [ShowPropertyBool("itemType", ShowPropertyOp.NotEqual, new string[] { "Currency" })]
        public int itemId { get; set; }

        /// <summary>
        /// Only the Currency case of GetItem reads currencyType and currencyAmount.
        /// </summary>
        [ProtoMember(3)]
        [ShowPropertyBool("itemType", ShowPropertyOp.Equals, new string[] { "Currency" })]
        public CurrencyType currencyType { get; set; }

        [ProtoMember(4)]
        [ShowPropertyBool("itemType", ShowPropertyOp.Equals, new string[] { "Currency" })]
        public int currencyAmount { get; set; }

        public object GetItem(List<int> playerUnitLevels, Dictionary<ItemRarity, int> itemRarityChances, GameMetaData meta)
        {
            switch (this.itemType)
            {
                case ItemType.PartyAura:
                    PartyAuraData partyAura = null;
                    meta.partyAuras.TryGetValue(this.itemId, out partyAura);
                    return partyAura;

                case ItemType.Currency:
                    return new PurchaseCost
                    {
                        currencyType = this.currencyType,
                        amount = this.currencyAmount
                    };

                case ItemType.ItemCrate:
                    PurchasableItemCrate crate = null;
                    meta.purchasableItemCrates.TryGetValue(this.itemId, out crate);
                    return crate;

                case ItemType.LootedItem:
                    LootTableItem table = null;
                    if(meta.lootTableItems.TryGetValue(this.itemId, out table))
                    {
                        // playerUnitLevels must hold at least one level: with an empty list
                        // Next(0, 0) returns 0 and the index is out of range.
                        var chosenLevel = playerUnitLevels[WeightedRandomization.random.Next(0, playerUnitLevels.Count)];
                        return table.CreateLootedItem(chosenLevel, meta);
                    }

                    return null;

                case ItemType.Medallion:
                    return this.itemId;

                case ItemType.Mission:
                    MissionData mission = null;
                    meta.missions.TryGetValue(this.itemId, out mission);
                    return mission;

                case ItemType.PremiumRevive:
                    return meta.globals.premiumRevive;

                case ItemType.Skin:
                    // The upper bits hold the unit id and the low 8 bits the skin index. For
                    // example, itemId 773 (3 * 256 + 5) gives unit 3, skin 5.
                    var unitId = this.itemId >> 8;
                    var skinId = this.itemId & 0xFF;
                    UnitData unit = null;
                    SkinData skin = null;

                    if (meta.units.TryGetValue(unitId, out unit))
                    {
                        // A missing unit, or an index past the end of that unit's skins list,
                        // gives null.
                        skin = unit.skins.Count > skinId ? unit.skins[skinId] : null;
                    }
                    return skin;

                case ItemType.Unit:
                    UnitData dataUnit = null;
                    meta.units.TryGetValue(this.itemId, out dataUnit);
                    return dataUnit;

                case ItemType.Ship:
                    ShipData shipData = null;
                    meta.ships.TryGetValue(this.itemId, out shipData);
                    return shipData;

                case ItemType.LootTable:
                    // The level and rarity are drawn before the table lookup, so the random stream
                    // advances even when the table id is unknown.
                    var chosenUnitLevel = playerUnitLevels[WeightedRandomization.random.Next(0, playerUnitLevels.Count)];
                    ItemRarity rarity = WeightedRandomization.Choose(itemRarityChances);
                    LootTable lootTable = null;

                    if(meta.lootTables.TryGetValue(this.itemId, out lootTable))
                    {
                        var chosenItem = lootTable.ChooseRandomItem(meta);
                        if (chosenItem != null)
                        {
                            return chosenItem.CreateLootedItem(chosenUnitLevel, meta, rarity);
                        }
                    }
                    return null;

                default:
                    return null;
            }
        }

        //Only use with non level item types because every item is created at level 1
        public object GetItem(GameMetaData meta)
        {
            return this.GetItem(new List<int> { 1 }, meta.globals.defaultItemRarityChances, meta);
        }
    }
}
