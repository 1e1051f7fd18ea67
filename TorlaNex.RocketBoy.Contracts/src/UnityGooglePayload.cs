using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Google Play part of a store receipt; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class UnityGooglePayload
    {
    }
}
