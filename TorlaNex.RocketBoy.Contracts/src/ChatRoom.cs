using ProtoBuf;
using System;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [Serializable]
    public class ChatRoom
    {
        /// <summary>
        /// Fixed room id compared as a plain string, so its format and casing must match exactly.
        /// </summary>
        public static string globalChatRoom = "00000000-0000-0000-0000-000000000001";

        [ProtoMember(1)]
        public string id { get; set; }

        [ProtoMember(2)]
        public List<ChatMessage> messages { get; set; }

        //number of users who have connected to this chat room, but it does not mean all of them are active
        [ProtoMember(3)]
        public int userCount { get; set; }

        [ProtoMember(4)]
        public ChatRoomType type { get; set; }

        /// <summary>
        /// messages starts empty rather than null.
        /// </summary>
        public ChatRoom()
        {
            this.messages = new List<ChatMessage>();
        }
    }
}
