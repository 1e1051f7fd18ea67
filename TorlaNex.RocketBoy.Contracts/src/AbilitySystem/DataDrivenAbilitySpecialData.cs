using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// One named number that tunes an ability (cast time, tick rate, synergy multiplier...).
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilitySpecialData
    {
        [ProtoMember(1)]
        public DataDrivenAbilitySpecialDataType type { get; set; }

        [ProtoMember(2)]
        public float value { get; set; }
    }
}
