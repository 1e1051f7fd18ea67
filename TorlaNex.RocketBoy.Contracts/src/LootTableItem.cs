/*
 * Defines a loot item template and rolls concrete LootedItem instances from it. All overloads end
 * in CreateLootedItem(baseLevel, metadata, rarity). The metadata-only overload draws a base level,
 * the baseLevel overload draws a rarity from the default weights, and the unitClass overload first
 * builds rarity weights from that class's drop chances. The final overload sets the level, copies
 * the template fields and rolls stats scaled by level, drawing all randomness from
 * WeightedRandomization.random.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class LootTableItem
    {
        [ProtoMember(1)]  
        public int id { get; set; }
        
        [ProtoMember(2)]
        public string name { get; set; }
        
        [ProtoMember(3), ReflectionSearchableMeta("abilityData")]
        public List<int> possibleAbilities { get; set; }
        
        [ProtoMember(4)]
        public int iconId { get; set; }
        
        [ProtoMember(5)]
        public int equipmentSet { get; set; }
        
        [ProtoMember(6)]
        public EquipmentSlotType slotType { get; set; }
        
        [ProtoMember(7)]
        public ObjectClassification classification { get; set; }
        
        [ProtoMember(8)]
        public UnitClassType allowedClasses { get; set; }
        
        [ProtoMember(9)]
        public List<int> unitRestrictions { get; set; }
        
        [ProtoMember(10)]
        public ItemRarity minRarity { get; set; }
        
        [ProtoMember(11)]
        public ItemRarity maxRarity { get; set; }
        
        [ProtoMember(12)]
        public int minLevel { get; set; }
        
        [ProtoMember(13)]
        public int maxLevel { get; set; }
        
        [ProtoMember(14)]
        public List<LootTableItemStat> stats { get; set; }


        /// <summary>
        /// The value -1 marks no equipment set and is copied unchanged onto rolled items.
        /// </summary>
        public LootTableItem()
        {
            this.possibleAbilities = new List<int>();
            this.stats = new List<LootTableItemStat>();
            this.unitRestrictions = new List<int>();

            this.equipmentSet = -1;
        }

        public LootedItem CreateLootedItem(GameMetaData metadata)
        {
            return this.CreateLootedItem(WeightedRandomization.random.Next(1, metadata.globals.maxLevel), metadata);
        }

        public LootedItem CreateLootedItem(int baseLevel, GameMetaData metadata)
        {
            ItemRarity rarity = WeightedRandomization.Choose(metadata.globals.defaultItemRarityChances);

            return this.CreateLootedItem(baseLevel, metadata, rarity);
        }

        public LootedItem CreateLootedItem(int baseLevel, GameMetaData metadata, ItemRarity rarity)
        {
            System.Random random = WeightedRandomization.random;

            LootedItem item = null;

            switch(this.slotType)
            {
                case EquipmentSlotType.PartyAura:
                    // When no aura references this item, FirstOrDefault yields a default pair with
                    // a null Value, so the aura falls back to 1 charge and id -1.
                    var pad = metadata.partyAuras.FirstOrDefault(q => q.Value.lootItemId == this.id).Value;
                    item = new LootedPartyAura()
                    {
                        
                        charges = pad != null ? pad.charges : 1,
                        partyAuraDataId = pad != null ? pad.id : -1
                    };
                        
                    // Party auras ignore baseLevel and the requested rarity: level is 1 and rarity
                    // is forced to Tier0, which still gives one stat roll below.
                    item.level = 1;
                    rarity = ItemRarity.Tier0;
                break;
                default:
                    item = new LootedItem();
                    // The + 1 is needed because Random.Next excludes its upper bound. With
                    // minLevel 0, maxLevel 2 and baseLevel 10, the level is 10 to 12 before the
                    // maxLevel clamp.
                    item.level = random.Next(minLevel, maxLevel + 1) + baseLevel;
                break;
            }

            item.id = Guid.NewGuid();
            item.sourceLootItemId = this.id;

            // An abilityId of -1 means no ability, used when possibleAbilities is empty; -1 in
            // equippedSlot and equippedUnit below marks the item as not equipped.
            item.abilityId = this.possibleAbilities.Count > 0 ? this.possibleAbilities[random.Next(0, this.possibleAbilities.Count)] : -1;

            item.slotType = this.slotType;
            item.classification = this.classification;

            item.allowedClasses = this.allowedClasses;

            item.equipmentSet = this.equipmentSet;
            item.iconId = this.iconId;

            item.rarity = rarity;

            item.equippedSlot = -1;
            item.equippedUnit = -1;

            item.level = Math.Min(item.level, metadata.globals.maxLevel);

            // The rarity's integer value sets how many stats to roll, with a minimum of 1. Stats
            // are taken without repeats from a copy of the template list, so fewer are rolled when
            // the template has fewer.
            int stateNum = Math.Max(1, (int)item.rarity);
            
            List<LootTableItemStat> validStats = new List<LootTableItemStat>(this.stats);
            for (int i = 0; i < stateNum; i++)
            {
                if (validStats.Count == 0) break;

                int rnd = random.Next(0, validStats.Count);
                LootTableItemStat ltis = validStats[rnd];

                LootedItemStat stat = new LootedItemStat()
                {
                    applyType = ltis.applyType,
                    stat = ltis.stat,
                };

                // Values are moved to hundredths so integer Random.Next can draw them. For
                // example, min 0.10, max 0.20 and randomization 0.1 give 10, 20 and 10. A draw of
                // 15 with a shift of 4 gives 15.6, then 0.156; at level 11 with a scaler of 0.05
                // this becomes 0.234, and truncation leaves 0.23.
                var minValue = (int)Math.Round(ltis.minValue * 100f);
                var maxValue = (int)Math.Round(ltis.maxValue * 100f);
                var rndScalar = (int)Math.Round(ltis.finalStatRandomization * 100f);

                float value = random.Next(minValue, maxValue + 1);
                value = value + (value * random.Next(-rndScalar, rndScalar + 1) / 100f);
                value = value / 100f;

                value = value + (value * (item.level - 1) * metadata.globals.itemPropertyLevelScaler);

                value = ((int)(value * 100)) / 100f;

                stat.value = value;

                
                // A stat that ends at 0 is dropped but still uses up one roll.
                if (stat.value != 0.0f)
                    item.stats.Add(stat);

                validStats.RemoveAt(rnd);
            }            

            return item;
        }

        /// <summary>
        /// Builds integer rarity weights from the class's drop chances, limited to this item's
        /// minRarity to maxRarity range, then delegates with baseLevel.
        /// </summary>
        public LootedItem CreateLootedItem(UnitClassType unitClass, int baseLevel, GameMetaData metadata)
        {
            System.Random random = WeightedRandomization.random;

            //Select an item rarity
            var minProb = this.minRarity;
            var maxProb = (int)this.maxRarity;

            System.Collections.Generic.Dictionary<ItemRarity, int> chances = new Dictionary<ItemRarity, int>();
            for(int x = (int)minProb; x <= maxProb; x++)
            {
                // With no entry for the class, the loop stops and the default weights are used.
                if (!metadata.globals.unitDropChances.ContainsKey(unitClass)) break;

                var drops = metadata.globals.unitDropChances[unitClass];
                for(int xx = 0; xx < drops.Count; xx++)
                {
                    // Only the first drop entry for each rarity counts. Its weight is dropChance *
                    // 100 truncated, so 0.255 gives 25.
                    if ((int)drops[xx].rarity == x && !chances.ContainsKey(drops[xx].rarity))
                    {
                        chances.Add(drops[xx].rarity, (int)(drops[xx].dropChance * 100));
                    }
                }
            }
            
            // The shared default dictionary is passed on directly, not copied.
            if (chances.Count == 0)
            {
                chances = metadata.globals.defaultItemRarityChances;
            }

            //Choose item rarity
            var rarity = WeightedRandomization.Choose(chances);            
            return CreateLootedItem(baseLevel, metadata, rarity);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.id, this.name);
        }
    }
}
