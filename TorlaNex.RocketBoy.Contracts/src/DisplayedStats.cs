using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Stats shown for an item; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class DisplayedStats
    {
    }
}
