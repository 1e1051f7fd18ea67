/*
 * Protobuf contract describing a store purchase: the store, product, transaction and user ids, the
 * purchase time and the receipt. It also carries flags for validity and for a sandbox purchase.
 */
using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class ReceiptValidation
    {
        [ProtoMember(1)]
        public ThirdPartyStore store { get; set; }

        [ProtoMember(2)]
        public string productId { get; set; }

        [ProtoMember(3)]
        public DateTime purchaseDate { get; set; }

        [ProtoMember(4)]
        public string transactionId { get; set; }

        [ProtoMember(5)]
        public UnityPurchaseReceipt receipt { get; set; }

        [ProtoMember(6)]
        public string userId { get; set; }

        [ProtoMember(7)]
        public bool isValid { get; set; }

        [ProtoMember(8)]
        public bool sandbox { get; set; }
    }
}
