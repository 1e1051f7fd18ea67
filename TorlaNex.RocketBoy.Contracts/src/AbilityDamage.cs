using System.Collections.Generic;
using ProtoBuf;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// One hit sent to a unit: the change to each stat (negative is damage) and who dealt it, by
    /// network view id.
    /// </summary>
    [ProtoContract]
    public class AbilityDamage
    {
        [ProtoMember(1)]
        public int senderID { get; set; }

        [ProtoMember(2)]
        public int receiverID { get; set; }

        [ProtoMember(3)]
        public Dictionary<UnitStatType, int> values { get; set; }

        [ProtoMember(4)]
        public string displayStr { get; set; }

        [ProtoMember(5)]
        public bool ignoreVisuals { get; set; }

        [ProtoMember(6)]
        public DataDrivenAbilityEvent triggerEvent { get; set; }

        public AbilityDamage()
        {
            this.values = new Dictionary<UnitStatType, int>();
        }

        /// <summary>
        /// The total change to health. The life steal entry is a percentage carried with the hit,
        /// not an amount, so it is left out.
        /// </summary>
        public int sumDamage
        {
            get
            {
                int sum = 0;
                foreach (var pair in this.values)
                    if (pair.Key != UnitStatType.LifeStealPercent)
                        sum += pair.Value;
                return sum;
            }
        }
    }
}
