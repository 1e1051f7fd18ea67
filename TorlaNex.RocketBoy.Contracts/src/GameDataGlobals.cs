/*
 * Holds the game-wide tuning values that travel inside GameMetaData and are serialized with
 * protobuf-net. Each ProtoMember number is that member's wire tag, so renumbering or reusing a tag
 * would make previously serialized data read into the wrong member. The constructor sets default
 * numbers and creates every collection empty, so a new instance has no null lists or dictionaries.
 * The loot code reads maxLevel, unitDropChances, defaultItemRarityChances and
 * itemPropertyLevelScaler when it picks and rolls items.
 */
using System.Collections.Generic;
using System.IO;
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class GameDataGlobals
    {
        /// <summary>
        /// Caps every rolled item level in LootTableItem.CreateLootedItem. The metadata-only
        /// overload draws a base level from 1 up to maxLevel - 1, because Random.Next excludes its
        /// upper bound.
        /// </summary>
        [ProtoMember(1)]
        public int maxLevel { get; set; }

        [ProtoMember(2)]
        public int basePlayerXP { get; set; }

        [ProtoMember(3)]
        public float allyReviveDuration { get; set; }

        [ProtoMember(4)]
        public float allyReviveDistance { get; set; }

        [ProtoMember(5)]
        public float aiCompanionMaxWanderDistance { get; set; }

        [ProtoMember(6)]
        public float premiumAllyReviveDistance { get; set; }

        [ProtoMember(7)]
        public PremiumRevive premiumRevive { get; set; }

        [ProtoMember(8)]
        public int missionFailedTimeout { get; set; }

        [ProtoMember(9)]
        public Dictionary<UnitClassType, int> unitKillXPAmounts { get; set; }   

        /// <summary>
        /// Per unit class, the rarities that may drop and their chances. LootTable uses only the
        /// rarity values to filter items, while LootTableItem turns each dropChance into an integer
        /// weight by multiplying by 100 and truncating.
        /// </summary>
        [ProtoMember(10)]
        public Dictionary<UnitClassType, List<LootDropChance>> unitDropChances { get; set; }      

        [ProtoMember(11)]
        public int minimumItemsPerMission { get; set; }

        [ProtoMember(12)]
        public List<PurchaseCost> missionExtraItem1Cost { get; set; }

        [ProtoMember(13)]
        public List<PurchaseCost> missionExtraItem2Cost { get; set; }

        [ProtoMember(14)]
        public List<PurchaseCost> missionExtraItem3Cost { get; set; }

        [ProtoMember(15)]
        public List<PurchaseCost> missionAllItemsCost { get; set; }

        [ProtoMember(16)]
        public float globalBaseMoveSpeed { get; set; }

        [ProtoMember(17)]
        public float synergyActivationRadius { get; set; }

        [ProtoMember(18)]
        public float critDamageMultiplier { get; set; }

        [ProtoMember(19)]
        public int currencyBaseMissionReward { get; set; }

        [ProtoMember(20)]
        public float currencyLevelMultiplier { get; set; }

        [ProtoMember(21)]
        public float currencyBalancedPartyBonus { get; set; }

        [ProtoMember(22)]
        public float currencySubBossBonus { get; set; }

        [ProtoMember(23)]
        public float currencyBossBonus { get; set; }     

        [ProtoMember(24)]
        public float itemSellPropertyScaler { get; set; }

        [ProtoMember(25)]
        public float itemSellTotalPropScaler { get; set; }

        [ProtoMember(26)]
        public float itemSellLevelScaler { get; set; }

        [ProtoMember(27)]
        public float itemBuyPropertyScaler { get; set; }

        [ProtoMember(28)]
        public float itemBuyTotalPropScaler { get; set; }

        [ProtoMember(29)]
        public float itemBuyLevelScaler { get; set; }

        [ProtoMember(30)]
        public Dictionary<ItemRarity, float> itemSellRarityMod { get; set; }

        [ProtoMember(31)]
        public Dictionary<ItemRarity, float> itemBuyRarityMod { get; set; }

        [ProtoMember(32)]
        public Dictionary<UnitAffiliation, float> unitAffiliationHealthScalar { get; set; }

        [ProtoMember(33)]
        public Dictionary<UnitAffiliation, float> unitAffiliationHealthMultiplier { get; set; }

        [ProtoMember(34)]
        public Dictionary<UnitAffiliation, float> unitAffiliationDamageScalar { get; set; }

        [ProtoMember(35)]
        public int missionCycleInterval { get; set; }

        /// <summary>
        /// Fraction added to each rolled stat for every level above 1. With 0.05, a level 11 item
        /// gets value + value * 10 * 0.05, half again as much.
        /// </summary>
        [ProtoMember(36)]
        public float itemPropertyLevelScaler { get; set; }

        /// <summary>
        /// Integer weights passed to WeightedRandomization.Choose to pick a rarity when no
        /// class-specific chances apply.
        /// </summary>
        [ProtoMember(37)]
        public Dictionary<ItemRarity, int> defaultItemRarityChances { get; set; }

        [ProtoMember(38)]
        public float xpScalar { get; set; }

        [ProtoMember(39)]
        public Dictionary<UnitStatType, float> maxStatCaps { get; set; }

        [ProtoMember(40)]
        public float itemDmgScalar { get; set; }

        [ProtoMember(41)]
        public int randomItemsPerDay { get; set; }

        [ProtoMember(42)]
        public float credsToGSMScalar { get; set; }

        public GameDataGlobals()
        {
            credsToGSMScalar = 0.01f;
            maxLevel = 50;
            basePlayerXP = 1500;
            xpScalar = 0.5f;
            
            randomItemsPerDay = 2;

            minimumItemsPerMission = 4;

            // These enum-keyed dictionaries use a comparer built from an equality lambda and a
            // hash equal to the enum's integer value. The affiliation, rarity-chance and stat-cap
            // dictionaries below use the default comparer instead.
            unitDropChances = new Dictionary<UnitClassType, List<LootDropChance>>(Comparers.Create<UnitClassType>((x, y) => x == y, x=> (int)x));
            unitKillXPAmounts = new Dictionary<UnitClassType, int>(Comparers.Create<UnitClassType>((x, y) => x == y, x=> (int)x));

            missionExtraItem1Cost = new List<PurchaseCost>();
            missionExtraItem2Cost = new List<PurchaseCost>();
            missionExtraItem3Cost = new List<PurchaseCost>();
            missionAllItemsCost = new List<PurchaseCost>();

            itemSellRarityMod = new Dictionary<ItemRarity, float>(Comparers.Create<ItemRarity>((x, y) => x == y, x=> (int)x));
            itemBuyRarityMod = new Dictionary<ItemRarity, float>(Comparers.Create<ItemRarity>((x, y) => x == y, x=> (int)x));

            unitAffiliationDamageScalar = new Dictionary<UnitAffiliation, float>();
            unitAffiliationHealthScalar = new Dictionary<UnitAffiliation, float>();
            unitAffiliationHealthMultiplier = new Dictionary<UnitAffiliation, float>();

            defaultItemRarityChances = new Dictionary<ItemRarity, int>();
            maxStatCaps = new Dictionary<UnitStatType, float>();
        }
    }
}
