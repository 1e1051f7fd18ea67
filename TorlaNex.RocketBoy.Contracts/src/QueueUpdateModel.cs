/*
 * Protobuf contract pairing a mission name with a count.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class QueueUpdateModel
    {
        [ProtoMember(1)]
        public int count { get; set; }

        [ProtoMember(2)]
        public string mission { get; set; }
    }
}
