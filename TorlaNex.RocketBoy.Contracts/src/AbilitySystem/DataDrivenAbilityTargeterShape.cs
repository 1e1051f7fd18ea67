using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The area of a targeter: its kind, its size (radius, half-angle or width), its range and
    /// the points of a custom shape.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityTargeterShape
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargeterShapeType shape { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityTargeterFloatValue size { get; set; }

        [ProtoMember(3)]
        public DataDrivenAbilityTargeterFloatValue range { get; set; }

        [ProtoMember(4)]
        public List<DataDrivenAbilityTargeterCustomLocation> customTargetLocations { get; set; }

        public DataDrivenAbilityTargeterShape()
        {
            this.customTargetLocations = new List<DataDrivenAbilityTargeterCustomLocation>();
        }
    }
}
