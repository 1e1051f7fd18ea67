using ProtoBuf;
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// ProtoMember numbers identify fields on the wire and must stay stable.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class ChatMessage
    {
        [ProtoMember(1)]
        public Guid messageId { get; set; }

        /// <summary>
        /// Not Guid due to possibility of PlayFabId being used here
        /// </summary>
        [ProtoMember(2)]
        public string senderId { get; set; }

        [ProtoMember(3)]
        public DateTime sendTime { get; set; }

        /// <summary>
        /// Room id is held as a string, the same type as ChatRoom.id.
        /// </summary>
        [ProtoMember(4)]
        public string chatRoomId { get; set; }

        [ProtoMember(5)]
        public string senderDisplayName { get; set; }

        //This value will be set on the client
        [ProtoMember(6)]
        public int language { get; set; }

        [ProtoMember(7)]
        public string message { get; set; }
    }
}
