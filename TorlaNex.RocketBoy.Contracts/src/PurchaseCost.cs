using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// An amount of one currency, used for prices and rewards.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class PurchaseCost
    {
        [ProtoMember(1)]
        public CurrencyType currencyType { get; set; }

        [ProtoMember(2)]
        public int amount { get; set; }
    }
}
