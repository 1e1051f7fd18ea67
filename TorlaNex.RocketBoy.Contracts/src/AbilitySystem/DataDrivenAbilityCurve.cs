using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A curve sampled over an ability's cast or active phase.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityCurve
    {
        [ProtoMember(1)]
        public List<DataDrivenAbilityCurveKeyframe> keyframes { get; set; }

        public DataDrivenAbilityCurve()
        {
            this.keyframes = new List<DataDrivenAbilityCurveKeyframe>();
        }
    }
}
