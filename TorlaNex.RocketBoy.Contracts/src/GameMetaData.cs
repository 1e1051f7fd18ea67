/*
 * Bundles the full set of game definitions into a single protobuf-net message: a version string,
 * the GameDataGlobals tuning values and one dictionary per kind of definition. Each dictionary is
 * keyed by an int id, and definitions refer to each other through these ids. LootTable.itemIds
 * index lootTableItems, LootTableItem.possibleAbilities index abilityData, and party auras are
 * matched to loot items through their lootItemId. The constructor creates every dictionary empty
 * but leaves globals null until it is assigned.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class GameMetaData
    {
        [ProtoMember(1)]
        public string version { get; set; }

        [ProtoMember(2)]
        public GameDataGlobals globals { get; set; }

        [ProtoMember(3)]
        public Dictionary<int, UnitData> units { get; set; }

        [ProtoMember(4)]
        public Dictionary<int, AchievementData> achievements { get; set; }

        [ProtoMember(5)]
        public Dictionary<int, MissionData> missions { get; set; }

        [ProtoMember(6)]
        public Dictionary<int, LootTable> lootTables { get; set; }

        [ProtoMember(7)]
        public Dictionary<int, PartyAuraData> partyAuras { get; set; }

        [ProtoMember(8)]
        public Dictionary<int, LootTableItem> lootTableItems { get; set; }

        [ProtoMember(9)]
        public Dictionary<int, ShipData> ships { get; set; }

        [ProtoMember(10)]
        public Dictionary<int, Quest> quests { get; set; }

        [ProtoMember(11)]
        public Dictionary<int, DataDrivenAbility> abilityData { get; set; }        

        [ProtoMember(12)]
        public Dictionary<int, PurchasableItemCrate> purchasableItemCrates { get; set; }

        [ProtoMember(13)]
        public Dictionary<int, DailyReward> dailyRewards { get; set; }

        public GameMetaData()
        {
            // The first eight dictionaries are built with Comparers.Int, while lootTableItems,
            // purchasableItemCrates and dailyRewards use the default comparer.
            this.units = new Dictionary<int, UnitData>(Comparers.Int);
            this.missions = new Dictionary<int, MissionData>(Comparers.Int);
            this.lootTables = new Dictionary<int, LootTable>(Comparers.Int);
            this.ships = new Dictionary<int, ShipData>(Comparers.Int);
            this.quests = new Dictionary<int, Quest>(Comparers.Int);
            this.abilityData = new Dictionary<int, DataDrivenAbility>(Comparers.Int);
            
            
            this.achievements = new Dictionary<int, AchievementData>(Comparers.Int);
            this.partyAuras = new Dictionary<int, PartyAuraData>(Comparers.Int);
            this.lootTableItems = new Dictionary<int, LootTableItem>();
            this.purchasableItemCrates = new Dictionary<int, PurchasableItemCrate>();
            this.dailyRewards = new Dictionary<int, DailyReward>();
        }
    }
}
