/*
 * Holds a named list of loot item ids and picks one at random, resolving ids through
 * GameMetaData.lootTableItems. One overload picks among all ids. The other keeps only items whose
 * rarity range overlaps the rarities the unit class can drop in GameDataGlobals.unitDropChances.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class LootTable
    {
        [ProtoMember(1)]
        public int id { get; set; }
        
        [ProtoMember(2)]
        public string name { get; set; }
        
        [ProtoMember(3), ReflectionSearchableMeta("lootTableItems")]
        public List<int> itemIds { get; set; }

        public LootTable()
        {
            this.itemIds = new List<int>();
        }

        /// <summary>
        /// Draws one id uniformly and returns null, without retrying, when that id has no entry in
        /// lootTableItems. itemIds must hold at least one id.
        /// </summary>
        public LootTableItem ChooseRandomItem(GameMetaData metaData)
        {
            int itemId = this.itemIds[WeightedRandomization.random.Next(0, this.itemIds.Count)];
            if (metaData.lootTableItems.ContainsKey(itemId))
            {
                return metaData.lootTableItems[itemId];

            }

            return null;
        }

        public LootTableItem ChooseRandomItem(UnitClassType classType, GameMetaData metaData)
        {
            List<LootTableItem> lootItems = new List<LootTableItem>();
            for (int i = 0; i < this.itemIds.Count; i++)
            {
                if (metaData.lootTableItems.ContainsKey(this.itemIds[i]))
                {
                    lootItems.Add(metaData.lootTableItems[this.itemIds[i]]);
                }
            }

            List<ItemRarity> rarities = new List<ItemRarity>();

            if (metaData.globals.unitDropChances.ContainsKey(classType))
            {
                for (int i = 0; i < metaData.globals.unitDropChances[classType].Count; i++)
                {
                    rarities.Add(metaData.globals.unitDropChances[classType][i].rarity);
                }
            }

            // Walks backwards so RemoveAt does not shift items still to be checked. An item
            // survives if any value from minRarity to maxRarity inclusive is in the class's list:
            // with drop rarities 1 and 3, an item spanning 0 to 2 stays and one spanning 4 to 5 is
            // removed.
            for (int i = lootItems.Count - 1; i >= 0; i--)
            {
                int possibilities = 0;
                for (int j = (int)lootItems[i].minRarity; j <= (int)lootItems[i].maxRarity; j++)
                {
                     if (rarities.Contains((ItemRarity)j))
                     {
                        possibilities++;
                     }
                }

                if (possibilities == 0)
                {
                    lootItems.RemoveAt(i);
                }
            }

            // This is also reached when the class has no drop chances, since every item is then
            // removed.
            if (lootItems.Count == 0)
            {
                 return null;
            }

            return lootItems[WeightedRandomization.random.Next(0, lootItems.Count)];
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.id, this.name);
        }
    }
}
