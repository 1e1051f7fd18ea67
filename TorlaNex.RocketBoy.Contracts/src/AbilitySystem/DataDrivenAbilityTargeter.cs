using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// How an ability finds its targets: where, in which shape, which team and kinds of unit,
    /// in what order and how many.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityTargeter
    {
        [ProtoMember(1)]
        public DataDrivenAbilityTargetLocation center { get; set; }

        [ProtoMember(2)]
        public DataDrivenAbilityTargeterShape targeterShape { get; set; }

        [ProtoMember(3)]
        public Team team { get; set; }

        [ProtoMember(4)]
        public DataDrivenAbilityTargetFlag targetMask { get; set; }

        [ProtoMember(5)]
        public DataDrivenAbilityTargeterSortMethod sortTargets { get; set; }

        [ProtoMember(6)]
        public bool randomTargets { get; set; }

        [ProtoMember(7)]
        public bool requiresLineOfSight { get; set; }

        [ProtoMember(8)]
        public float minimumDistance { get; set; }

        [ProtoMember(9)]
        public int maxTargets { get; set; }

        [ProtoMember(10)]
        public float rehitChance { get; set; }

        [ProtoMember(11)]
        public bool lockOnTarget { get; set; }

        [ProtoMember(12)]
        public float lockOnDuration { get; set; }

        [ProtoMember(13)]
        public float accuracyOffset { get; set; }

        [ProtoMember(14)]
        public List<DataDrivenAbilityPerk> perks { get; set; }

        public DataDrivenAbilityTargeter()
        {
            this.perks = new List<DataDrivenAbilityPerk>();
        }

        /// <summary>
        /// The most targets, raised by MaxTargets perks and truncated to a whole count.
        /// </summary>
        public int GetPerkMaxTargets(Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            return (int)StatFunctions.GetPerkValue(maxTargets, AbilityPerkType.MaxTargets, perks, perkUpgrades);
        }

        /// <summary>
        /// The chance (0..1) that a hit target may be hit again, raised by RehitChance perks.
        /// </summary>
        public float GetPerkRehitChance(Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            return StatFunctions.GetPerkValue(rehitChance, AbilityPerkType.RehitChance, perks, perkUpgrades);
        }
    }
}
