using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A friendship between players: its chat room and each player's status, keyed by player id.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class FriendData
    {
        [ProtoMember(1)]
        public string chatRoomId { get; set; }

        [ProtoMember(2)]
        public Dictionary<string, FriendStatus> statuses { get; set; }

        [ProtoMember(3)]
        public PlayerFriendshipStatus friendShipStatus { get; set; }

        public FriendData()
        {
            this.statuses = new Dictionary<string, FriendStatus>();
        }

        public override int GetHashCode()
        {
            return this.chatRoomId == null ? 0 : this.chatRoomId.GetHashCode();
        }

        /// <summary>
        /// One friendship is one chat room: a friends list from the server matches the list it replaces.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is FriendData && ((FriendData)obj).chatRoomId == this.chatRoomId;
        }
    }
}
