/*
 * Protobuf contract pairing a player id with a friend status.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class FriendConnectionModel
    {
        [ProtoMember(1)]
        public string playerId { get; set; }

        [ProtoMember(2)]
        public PlayerFriendStatus status { get; set; }
    }
}
