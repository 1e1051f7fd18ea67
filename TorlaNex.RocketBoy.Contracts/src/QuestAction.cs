using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// One step of a quest; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class QuestAction
    {
    }
}
