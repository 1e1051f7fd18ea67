using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Base of everything sold in the shop. The include tags are the wire identity of each subtype.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(200, typeof(UnitData))]
    [ProtoInclude(300, typeof(SkinData))]
    [ProtoInclude(400, typeof(ShipData))]
    [ProtoInclude(600, typeof(MissionData))]
    [ProtoInclude(700, typeof(PremiumRevive))]
    [ProtoInclude(800, typeof(PurchasableItemCrate))]
    [ProtoInclude(900, typeof(PartyAuraData))]
    [System.Serializable]
    public class PurchasableItem
    {
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public List<PurchaseCost> costs { get; set; }

        [ProtoMember(3)]
        public int quantity { get; set; }

        [ProtoMember(4)]
        public bool requiresAllCosts { get; set; }

        [ProtoMember(5)]
        public bool enabledInShop { get; set; }

        public PurchasableItem()
        {
            this.costs = new List<PurchaseCost>();
        }

        /// <summary>
        /// The summed amount of costs in that currency, 0 when the item has none.
        /// </summary>
        public int GetCost(CurrencyType currency)
        {
            int amount = 0;
            for (int i = 0; i < this.costs.Count; i++)
                if (this.costs[i].currencyType == currency)
                    amount += this.costs[i].amount;
            return amount;
        }

        /// <summary>
        /// True when no cost asks for a positive amount.
        /// </summary>
        public bool IsFree()
        {
            for (int i = 0; i < this.costs.Count; i++)
                if (this.costs[i].amount > 0)
                    return false;
            return true;
        }
    }
}
