/*
 * Purchasable party aura definition with a charges count and lootItemId, which names the loot
 * table item it produces. GetLootedItem looks lootItemId up in the metadata's lootTableItems and
 * creates a looted item from that entry. It returns null when the id is absent.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class PartyAuraData : PurchasableItem
    {
        [ProtoMember(1)]
        public string name { get; set; }

        [ProtoMember(2)]
        [ReflectionSearchableMeta("lootTableItems")]
        public int lootItemId { get; set; }

        [ProtoMember(3)]
        public int charges { get; set; }

        public override string ToString()
        {
            return $"{this.id}: {this.name}";
        }

        public LootedItem GetLootedItem(GameMetaData metadata)
        {
            LootTableItem lItem = null;
            if (metadata.lootTableItems.TryGetValue(this.lootItemId, out lItem))
            {
                return lItem.CreateLootedItem(metadata);
            }

            return null;
        }
    }
}
