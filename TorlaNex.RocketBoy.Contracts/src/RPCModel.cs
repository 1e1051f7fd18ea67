/*
 * Protobuf contract for a call on an object, holding the object id, a byte call code and its
 * parameters.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class RPCModel
    {
        [ProtoMember(1)]
        public int objectId { get; set; }

        [ProtoMember(2)]
        public byte rpc { get; set; }

        [ProtoMember(3)]
        public GenericMessageParameters parameters { get; set; }
    }
}
