using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The purchasable revive named in GameDataGlobals; it adds nothing to PurchasableItem.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class PremiumRevive : PurchasableItem
    {
    }
}
