using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A shop item a player may use until unlockedEndTime without paying for it.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class TimedPurchasableItem
    {
        [ProtoMember(1)]
        public int itemId { get; set; }

        [ProtoMember(2)]
        public ItemType itemType { get; set; }

        [ProtoMember(3)]
        public DateTime unlockedEndTime { get; set; }

        public void SetItem(PurchasableItem item)
        {
            this.itemId = item.id;
            this.itemType = GetItemType(item);
        }

        /// <summary>
        /// Ids are only unique within one kind of item, so the kind must match too. The end time is
        /// not checked here; PlayerData.CheckTimedUnlocks drops expired entries.
        /// </summary>
        public bool IsUnlocked(PurchasableItem item)
        {
            return item != null && item.id == this.itemId && GetItemType(item) == this.itemType;
        }

        static ItemType GetItemType(PurchasableItem item)
        {
            if (item is UnitData)
                return ItemType.Unit;
            if (item is SkinData)
                return ItemType.Skin;
            if (item is ShipData)
                return ItemType.Ship;
            if (item is PremiumRevive)
                return ItemType.PremiumRevive;
            if (item is PurchasableItemCrate)
                return ItemType.ItemCrate;
            if (item is PartyAuraData)
                return ItemType.PartyAura;
            return ItemType.Mission;
        }
    }
}
