/*
 * Adds a name, serialized by protobuf-net, to a purchasable item definition.
 */
using System;

using TorlaNex.RocketBoy.Utilities;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [Serializable]
    public class SkinData : PurchasableItem
    {
        [ProtoMember(1)]
        public string name { get; set; }
    }
}
