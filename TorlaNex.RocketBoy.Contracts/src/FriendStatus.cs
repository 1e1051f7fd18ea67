/*
 * Carries a display name, a friend status and an online status as protobuf fields 1 to 3;
 * FriendData keeps one of these per player id.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// One player's side of a friendship.
    /// </summary>
    [ProtoContract]
    [System.Serializable]
    public class FriendStatus
    {
        [ProtoMember(1)]
        public string displayName { get; set; }

        [ProtoMember(2)]
        public PlayerFriendStatus friendStatus { get; set; }

        [ProtoMember(3)]
        public PlayerOnlineStatus onlineStatus { get; set; }
    }
}
