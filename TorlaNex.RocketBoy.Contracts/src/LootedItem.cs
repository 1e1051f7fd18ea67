/*
 * Holds one rolled item as protobuf fields 1 to 15, with LootedPartyAura carried as subtype tag
 * 100. Copy duplicates an item and ToString gives a one-line form for logs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// An item rolled from a LootTableItem and kept in a player's inventory.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(LootedPartyAura))]
    [Serializable]
    public class LootedItem
    {
        [ProtoMember(1)]
        public Guid id { get; set; }

        [ProtoMember(2)]
        public int level { get; set; }

        [ProtoMember(3)]
        public int sourceLootItemId { get; set; }

        [ProtoMember(4)]
        public int sourceLootTable { get; set; }

        [ProtoMember(5)]
        public int abilityId { get; set; }

        [ProtoMember(6)]
        public EquipmentSlotType slotType { get; set; }

        [ProtoMember(7)]
        public ObjectClassification classification { get; set; }

        [ProtoMember(8)]
        public UnitClassType allowedClasses { get; set; }

        [ProtoMember(9)]
        public int equipmentSet { get; set; }

        [ProtoMember(10)]
        public int iconId { get; set; }

        [ProtoMember(11)]
        public ItemRarity rarity { get; set; }

        [ProtoMember(12)]
        public int equippedSlot { get; set; }

        [ProtoMember(13)]
        public int equippedUnit { get; set; }

        [ProtoMember(14)]
        public List<LootedItemStat> stats { get; set; }

        [ProtoMember(15)]
        public string name { get; set; }

        public LootedItem()
        {
            // The stat list is created up front, so stats can be added to a new item without a
            // null check.
            this.stats = new List<LootedItemStat>();
        }

        /// <summary>
        /// A deep copy through the serializer, so the copy keeps its subtype.
        /// </summary>
        public T Copy<T>() where T : LootedItem
        {
            // Casting this to T throws InvalidCastException when the item is not a T, e.g.
            // Copy<LootedPartyAura>() called on a plain LootedItem.
            return TypeModelSerializer.Copy((T)this);
        }

        public override string ToString()
        {
            // Because EquipmentSlotType is a flags enum, an item in a combined slot prints as
            // "Headgear, Armor" inside the parentheses; a null name leaves an empty gap after the
            // colon.
            return $"{this.id}: {this.name} ({this.rarity} {this.slotType}, level {this.level})";
        }
    }
}
