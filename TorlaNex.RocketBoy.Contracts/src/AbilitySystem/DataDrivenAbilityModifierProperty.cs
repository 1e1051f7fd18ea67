using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// One stat change that a modifier applies to its target.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityModifierProperty
    {
        [ProtoMember(1)]
        public UnitStatType type { get; set; }

        [ProtoMember(2)]
        public StatApplyType applyType { get; set; }

        [ProtoMember(3)]
        public float value { get; set; }

        [ProtoMember(4)]
        public bool isBuff { get; set; }

        [ProtoMember(5)]
        public bool isPassive { get; set; }

        [ProtoMember(6)]
        public bool isPurgable { get; set; }

        [ProtoMember(7)]
        public List<DataDrivenAbilityPerk> perks { get; set; }

        public DataDrivenAbilityModifierProperty()
        {
            this.perks = new List<DataDrivenAbilityPerk>();
        }

        /// <summary>
        /// The value raised by Value perks; null perkUpgrades leaves it unchanged.
        /// </summary>
        public float GetPerkValue(Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            return StatFunctions.GetPerkValue(value, AbilityPerkType.Value, perks, perkUpgrades);
        }
    }
}
