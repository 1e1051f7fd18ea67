/*
 * Three-float vector for protobuf with exact value equality and a hash built from byte sums.
 * ProtoInclude lets a SerializedQuaternion sent in a SerializedVector3 field arrive as a
 * quaternion.
 */
using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(SerializedQuaternion))]
    public class SerializedVector3
    {
        [ProtoMember(1)]
        public float x { get; set; }

        [ProtoMember(2)]
        public float y { get; set; }

        [ProtoMember(3)]
        public float z { get; set; }

        public SerializedVector3()
        {
        }

        public SerializedVector3(float x, float y, float z) : this()
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override bool Equals (object obj)
        {
            if (obj is SerializedVector3)
            {
                var otherVector = obj as SerializedVector3;
                // The comparison is exact, and since NaN != NaN, a vector holding NaN is never
                // equal to anything.
                if (otherVector.x != x)
                    return false;
                if (otherVector.y != y)
                    return false;
                if (otherVector.z != z)
                    return false;
                return true;
            }

            return base.Equals (obj);
        }

        public override int GetHashCode ()
        {
            // Sums the four bytes of each float. For x = 1f, whose bits are 0x3F800000, the bytes
            // add up to 0x80 + 0x3F = 191.
            int crc = 0;
            var bytes = BitConverter.GetBytes(x);
            for (int i = 0; i < bytes.Length; ++i)
                crc += bytes[i];
            bytes = BitConverter.GetBytes(y);
            for (int i = 0; i < bytes.Length; ++i)
                crc += bytes[i];
            bytes = BitConverter.GetBytes(z);
            for (int i = 0; i < bytes.Length; ++i)
                crc += bytes[i];

            return crc;
        }
    }
}
