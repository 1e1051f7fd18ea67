using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A point local to the caster (or to one of its children) around which a custom targeter
    /// looks for units.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityTargeterCustomLocation
    {
        [ProtoMember(1)]
        public string childName { get; set; }

        [ProtoMember(2)]
        public float x { get; set; }

        [ProtoMember(3)]
        public float y { get; set; }

        [ProtoMember(4)]
        public float z { get; set; }

        [ProtoMember(5)]
        public float pointRadius { get; set; }
    }
}
