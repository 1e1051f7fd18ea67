/*
 * Protobuf contract asking for an object to be created from a resource path, with its id, vectors,
 * extra parameters and a recyclable flag.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    public class InstantiateModel
    {
        [ProtoMember(1)]
        public int objectId { get; set; }

        [ProtoMember(2)]
        public string resourcePath { get; set; }

        [ProtoMember(3)]
        public SerializedVector3[] transform { get; set; }

        [ProtoMember(4)]
        public GenericMessageParameters data { get; set; }

        [ProtoMember(5)]
        public bool recyclable { get; set; }

        public InstantiateModel()
        {
            // transform starts empty rather than null.
            transform = new SerializedVector3[0];
        }
    }
}
