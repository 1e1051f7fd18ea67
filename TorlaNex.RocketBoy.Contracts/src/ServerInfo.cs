using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Describes a game server; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class ServerInfo
    {
    }
}
