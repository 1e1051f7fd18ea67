/*
 * Item crates made of groups. Opening a crate rolls one ItemInfo per group by weighted chance and
 * resolves it through ItemInfo.GetItem with that group's rarity chances. The crate keeps its last
 * result in populatedItems, which is not serialized. Later opens return that result again until
 * Clear empties it.
 */
using TorlaNex.RocketBoy.Utilities;
using ProtoBuf;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class PurchasableItemCrateItemGroup
    {
        //Here only to unknot the hard typing
        [ProtoMember(1)]
        public List<ItemInfo> possibleItems { get; set; }

        //Should match the exact index postion as the this.possibleItems list
        [ProtoMember(2)]
        public List<int> possibleItemChances { get; set; }

        [ProtoMember(3)]
        public Dictionary<ItemRarity, int> itemRarityChances { get; set; }

        public PurchasableItemCrateItemGroup()
        {
            this.possibleItems = new List<ItemInfo>();
            this.possibleItemChances = new List<int>();
            this.itemRarityChances = new Dictionary<ItemRarity, int>();
        }

        /// <summary>
        /// Pairs each possible item with the weight at the same index, using 50 when the chances
        /// list is shorter, and lets WeightedRandomization pick by weight. Listing the same
        /// ItemInfo instance twice makes Dictionary.Add throw.
        /// </summary>
        public ItemInfo GetRandomItemFromCrate()
        {
            if (this.possibleItems.Count == 0)
            {
                return null;
            }
            Dictionary<ItemInfo, int> itemsWithChances = new Dictionary<ItemInfo, int>();
            for (int i = 0; i < this.possibleItems.Count; ++i)
            {
                //inner validation in-case data is set up wrong
                if (this.possibleItemChances.Count > i)
                {
                    itemsWithChances.Add(this.possibleItems[i], this.possibleItemChances[i]);
                }
                else
                {
                    itemsWithChances.Add(this.possibleItems[i], 50);
                }
            }

            return WeightedRandomization.Choose(itemsWithChances);
        }
    }

    [ProtoContract]
    [System.Serializable]
    public class PurchasableItemCrate : PurchasableItem
    {
        [ProtoMember(1)]
        public string name { get; set; }

        [ProtoMember(2)]
        public int displayPrefabId { get; set; }

        [ProtoMember(3)]
        public List<PurchasableItemCrateItemGroup> itemGroups { get; set; }

        //This value is not on MetaData
        [ProtoIgnore]
        public List<object> populatedItems { get; set; }

        public PurchasableItemCrate()
        {
            this.itemGroups = new List<PurchasableItemCrateItemGroup>();
        }

        public override string ToString()
        {
            return $"{this.id}: {this.name}";
        }

        public List<object> OpenCrate(List<int> playerUnitLevels, GameMetaData metaData)
        {
            // A cached non-empty list is returned as the same instance, so changes the caller
            // makes to it persist in the cache. An empty cached list counts as not yet opened and
            // is rolled again.
            if (this.populatedItems != null && this.populatedItems.Count > 0)
            {
                return this.populatedItems;
            }
            var openedItems = new List<object>();
            for (int i = 0; i < this.itemGroups.Count; ++i)
            {
                var group = this.itemGroups[i];
                // Every group needs at least one possible item: an empty group yields null here,
                // and calling GetItem on null throws. An item that fails to resolve still adds a
                // null entry, so the result holds one entry per group.
                openedItems.Add(group.GetRandomItemFromCrate().GetItem(playerUnitLevels, group.itemRarityChances, metaData));
            }

            this.populatedItems = openedItems;
            return openedItems;
        }

        public void Clear()
        {
            this.populatedItems = null;
        }
    }
}
