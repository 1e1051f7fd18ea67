/*
 * Protobuf contract carrying one state value of any registered type for an object id and index.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class NetViewStateModel
    {
        [ProtoMember(1)]
        public int objectId { get; set; }

        [ProtoMember(2)]
        public int index { get; set; }

        [ProtoMember(3)]
        public GenericMessageData state { get; set; }
    }
}
