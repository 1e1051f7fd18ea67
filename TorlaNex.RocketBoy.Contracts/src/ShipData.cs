using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A purchasable ship; it adds nothing to PurchasableItem.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class ShipData : PurchasableItem
    {
    }
}
