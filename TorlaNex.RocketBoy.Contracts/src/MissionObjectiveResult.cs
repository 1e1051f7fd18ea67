using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Result of one mission objective; no member is used by the code.
    /// </summary>
    [ProtoContract]
    public class MissionObjectiveResult
    {
    }
}
