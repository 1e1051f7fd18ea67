using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A named set of stat changes that an ability applies for a while, ticking at a rate.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityModifier
    {
        [ProtoMember(1)]
        public string name { get; set; }

        [ProtoMember(2)]
        public float duration { get; set; }

        [ProtoMember(3)]
        public float tickRate { get; set; }

        [ProtoMember(4)]
        public List<DataDrivenAbilityModifierProperty> properties { get; set; }

        [ProtoMember(5)]
        public List<DataDrivenAbilityPerk> perks { get; set; }

        public DataDrivenAbilityModifier()
        {
            this.properties = new List<DataDrivenAbilityModifierProperty>();
            this.perks = new List<DataDrivenAbilityPerk>();
        }

        /// <summary>
        /// The duration raised by Duration perks; null perkUpgrades leaves it unchanged.
        /// </summary>
        public float GetPerkDuration(Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            return StatFunctions.GetPerkValue(duration, AbilityPerkType.Duration, perks, perkUpgrades);
        }
    }
}
