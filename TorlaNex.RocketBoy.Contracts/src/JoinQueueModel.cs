/*
 * Protobuf contract for joining a queue for one or more missions, optionally as single player.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class JoinQueueModel
    {
        [ProtoMember(1)]
        public string[] missions { get; set; }

        [ProtoMember(2)]
        public bool singlePlayer { get; set; }
    }
}
