using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Spawns units around a point, with only the listed abilities, for a while when a duration is
    /// set.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityActionSpawnUnit : DataDrivenAbilityActionBase
    {
        [ProtoMember(1)]
        public int unitID { get; set; }

        [ProtoMember(2)]
        public int unitCount { get; set; }

        [ProtoMember(3)]
        public DataDrivenAbilityTargetLocation spawnCenter { get; set; }

        [ProtoMember(4)]
        public float spawnRadius { get; set; }

        [ProtoMember(5)]
        public float duration { get; set; }

        [ProtoMember(6)]
        public List<int> enabledAbilities { get; set; }

        public DataDrivenAbilityActionSpawnUnit()
        {
            this.enabledAbilities = new List<int>();
        }
    }
}
