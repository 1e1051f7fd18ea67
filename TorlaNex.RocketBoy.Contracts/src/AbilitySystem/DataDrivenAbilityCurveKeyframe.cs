using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// One key of an ability curve, as an animation curve keyframe stores it.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityCurveKeyframe
    {
        [ProtoMember(1)]
        public float time { get; set; }

        [ProtoMember(2)]
        public float value { get; set; }

        [ProtoMember(3)]
        public float inTangent { get; set; }

        [ProtoMember(4)]
        public float outTangent { get; set; }

        [ProtoMember(5)]
        public int tangentMode { get; set; }
    }
}
