/*
 * Protobuf contract for a chat message: the target room id, an integer language and the text.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class SendChatMessageModel
    {
        [ProtoMember(1)]
        public string roomId { get; set; }

        [ProtoMember(2)]
        public int language { get; set; }

        [ProtoMember(3)]
        public string message { get; set; }
    }
}
