/*
 * Envelope for one network message: a type byte, the sender's Guid and a protobuf payload. SetData
 * serializes a contract through TypeModelSerializer and GetData reads it back as the type the
 * caller names, so both sides must agree on that type. thisServerOnly is ignored by protobuf and
 * is never sent.
 */
using System;
using System.Diagnostics;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class SerializedMessage
    {
        [ProtoMember(1)]
        public byte type { get; set; }

        [ProtoMember(2)]
        public Guid senderId { get; set; }

        [ProtoMember(3)]
        public byte[] data { get; set; }

        [ProtoIgnore]
        public bool thisServerOnly { get; set; }

        [ProtoIgnore]
        public MsgType msgType
        {
            get { return (MsgType)type; }
        }

        public SerializedMessage()
        {
        }

        public SerializedMessage(MsgType type) : this()
        {
            this.type = (byte)type;
        }

        public T GetData<T>()
        {
            // A missing or empty payload yields default(T), which is null for reference types.
            if (data == null || data.Length == 0)
                return default(T);
            return TypeModelSerializer.Deserialize<T>(data);
        }

        /// <summary>
        /// Returns this so construction and payload can be chained.
        /// </summary>
        public SerializedMessage SetData(object contract)
        {
            data = TypeModelSerializer.Serialize(contract);
            return this;
        }

        public override bool Equals (object obj)
        {
            if (obj is SerializedMessage)
            {
                SerializedMessage other = (SerializedMessage)obj;
                if (type != other.type)
                    return false;
                if (senderId != other.senderId)
                    return false;
                // Equality means the same type byte, the same sender and the same payload bytes;
                // thisServerOnly is not compared.
                if (other.data.Length != data.Length)
                    return false;
                for (int i = 0; i < data.Length; i++)
                {
                    if (other.data[i] != data[i])
                        return false;
                }
                return true;
            }
            return base.Equals (obj);
        }

        public override int GetHashCode ()
        {
            if (data == null)
                return base.GetHashCode();

            // Each byte adds 1 shifted left by its value, and C# masks an int shift count to five
            // bits, so bytes 1 and 33 both add 2. For data {0, 3}, the hash is int.MinValue + 1 +
            // 8.
            int hash = int.MinValue;
            for (int i = 0; i < data.Length; i++)
            {
                hash += 1 << data[i];
            }
            return hash;
        }

        /// <summary>
        /// Conditional drops every call to this method unless the LOG_TIMING symbol is defined.
        /// </summary>
        [Conditional("LOG_TIMING")]
        public void LogTiming(string key)
        {
        }

        public string GetTimings()
        {
            return string.Empty;
        }
    }
}
