/*
 * LootedItem subtype that also carries a charges count and the id of a PartyAuraData entry.
 */
using ProtoBuf;
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [Serializable]
    public class LootedPartyAura : LootedItem
    {
        [ProtoMember(1)]
        public int charges { get; set; }

        [ProtoMember(2)]
        public int partyAuraDataId { get; set; }
    }
}
