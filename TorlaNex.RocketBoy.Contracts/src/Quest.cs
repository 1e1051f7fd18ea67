using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// A quest from the game data; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class Quest
    {
    }
}
