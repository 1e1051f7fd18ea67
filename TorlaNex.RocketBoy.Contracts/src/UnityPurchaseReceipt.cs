using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The store receipt Unity IAP hands over as JSON; Store names the store that sold the item.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class UnityPurchaseReceipt
    {
        [ProtoMember(1)]
        public string Store { get; set; }
    }
}
