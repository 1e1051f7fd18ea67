using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Faces a target and charges forward, stopping at the navmesh edge or on a stun layer (which
    /// stuns the unit).
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionChargeMovement : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargeter lookTargeter { get; set; }

        [ProtoMember(2)]
        public float distance { get; set; }

        [ProtoMember(3)]
        public bool stopOnHitTarget { get; set; }

        [ProtoMember(4)]
        public float stunDuration { get; set; }

        [ProtoMember(5)]
        public List<int> stunHitLayers { get; set; }

        public DataDrivenAbilityActionChargeMovement()
        {
            this.stunHitLayers = new List<int>();
        }
    }
}
