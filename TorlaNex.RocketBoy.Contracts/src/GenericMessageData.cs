/*
 * Wraps an object of any registered type for protobuf transport. Before serialization the object
 * is written to bytes along with its ClassTypeHelper id. After deserialization the bytes are read
 * back into an object of that type.
 */
using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class GenericMessageData
    {
        [ProtoIgnore]
        public object data { get; set; }

        [ProtoMember(1)]
        public byte[] serializedData { get; set; }

        [ProtoMember(2)]
        public int serializedType { get; set; }

        public GenericMessageData()
        {
            serializedData = new byte[0];
        }

        public GenericMessageData(object data) : this()
        {
            this.data = data;
        }

        [ProtoBeforeSerialization]
        public void SerializeData()
        {
            // When data is null, serializedData and serializedType keep their previous values,
            // which are empty bytes and 0 for a fresh instance.
            if (data != null)
            {
                serializedData = TypeModelSerializer.Serialize(data);
                serializedType = ClassTypeHelper.GetId(data.GetType().AssemblyQualifiedName);
            }
        }

        [ProtoAfterDeserialization]
        public void DeserializeData()
        {
            // An empty payload is read as no data, so data is left as the constructor set it.
            if (serializedData.Length != 0)
            {
                data = TypeModelSerializer.Deserialize(serializedData, ClassTypeHelper.GetClassType(serializedType));
            }
        }
        
        public T GetData<T>()
        {
            return (T)data;
        }

        public override string ToString ()
        {
            return data.ToString();
        }

        public override bool Equals (object obj)
        {
            // data is compared with ==, which for object means reference equality.
            return obj is GenericMessageData && ((GenericMessageData)obj).data == data;
        }

        public override int GetHashCode ()
        {
            if (data != null)
                return data.GetHashCode();
            return base.GetHashCode ();
        }
    }
}
