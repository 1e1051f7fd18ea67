using System.IO;
using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Protobuf helpers over the shared model of TypeModelSerializer.
/// </summary>
public static class ProtoSerializer
{
    /// <summary>
    /// A deep copy made by serializing and reading back.
    /// </summary>
    public static T Copy<T>(T obj)
    {
        return (T)TypeModelSerializer.Serializer.DeepClone(obj);
    }

    /// <summary>
    /// Reads one protobuf object from a file; encrypted files are first opened with Crypto.
    /// </summary>
    public static T LoadObjectFromPath<T>(string path, bool encrypted)
    {
        var bytes = File.ReadAllBytes(path);
        if (encrypted)
        {
            bytes = Crypto.Decrypt(bytes);
        }
        using (var stream = new MemoryStream(bytes))
        {
            return (T)TypeModelSerializer.Serializer.Deserialize(stream, null, typeof(T));
        }
    }
}
