/*
 * Adds a w component to SerializedVector3 and folds w into equality and hashing.
 */
using System;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class SerializedQuaternion : SerializedVector3
    {
        /// <summary>
        /// Tag 1 does not clash with the base x, because protobuf-net nests subtype members under
        /// ProtoInclude tag 100.
        /// </summary>
        [ProtoMember(1)]
        public float w { get; set; }

        public SerializedQuaternion()
        {
        }

        public SerializedQuaternion(float x, float y, float z, float w) : base(x, y, z)
        {
            this.w = w;
        }

        public override bool Equals (object obj)
        {
            // w is checked only when obj is a quaternion, so a plain vector with the same x, y and
            // z still compares equal.
            if (obj is SerializedQuaternion && ((SerializedQuaternion)obj).w != w)
                return false;
            return base.Equals (obj);
        }

        public override int GetHashCode ()
        {
            int crc = base.GetHashCode();
            // http://en.wikipedia.org/wiki/Endianness#Floating-point_and_endianness
            var bytes = BitConverter.GetBytes(w);
            for (int i = 0; i < bytes.Length; ++i)
                crc += bytes[i];
            return crc;
        }
    }
}
