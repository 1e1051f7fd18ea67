/*
 * Serialize writes an object into a memory stream and returns its bytes, and Deserialize reads a
 * whole byte array back as the given type; the stream overload reads one length-prefixed message.
 * All go through Serializer, so SetSerializer should run before the first message.
 */
using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The one protobuf model every message goes through. It is protobuf-net's runtime model until
    /// the game sets the precompiled Serializer.
    /// </summary>
    public static class TypeModelSerializer
    {
        public static TypeModel Serializer { get; private set; }

        static TypeModelSerializer()
        {
            Serializer = RuntimeTypeModel.Default;
        }

        public static void SetSerializer(TypeModel model)
        {
            Serializer = model;
        }

        public static byte[] Serialize(object obj)
        {
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        public static object Deserialize(byte[] data, Type type)
        {
            using (var ms = new MemoryStream(data))
            {
                // Passing null as the existing value makes protobuf-net create a new instance of
                // the type.
                return Serializer.Deserialize(ms, null, type);
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            return (T)Deserialize(data, typeof(T));
        }

        public static T Deserialize<T>(Stream stream, PrefixStyle style)
        {
            return (T)Serializer.DeserializeWithLengthPrefix(stream, null, typeof(T), style, 0);
        }

        /// <summary>
        /// DeepClone serializes and reads back, so members without ProtoMember are not copied.
        /// </summary>
        public static T Copy<T>(T obj)
        {
            return (T)Serializer.DeepClone(obj);
        }
    }
}
