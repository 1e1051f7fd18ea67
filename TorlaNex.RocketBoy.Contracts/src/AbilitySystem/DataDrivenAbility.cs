/*
 * Holds one ability's definition as a protobuf-net contract, carrying its targeters, modifiers,
 * callbacks, requirements, synergies and perks as one message. The constructor sets the defaults
 * and empty lists that reading relies on.
 */
using System.Collections.Generic;
using System.ComponentModel;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The data of one ability: its behaviour flags, targeting, modifiers, tuning values, the
    /// actions it runs on its events and the requirements for using it.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbility
    {
        public static readonly IEqualityComparer<DataDrivenAbilityEvent> EventComparer = EqualityComparer<DataDrivenAbilityEvent>.Default;

        /// <summary>
        /// Each ProtoMember number is a wire tag: changing or reusing one makes stored abilities
        /// read back into the wrong property, so new properties need a tag above 17.
        /// </summary>
        [ProtoMember(1)]
        public int id { get; set; }

        [ProtoMember(2)]
        public string name { get; set; }

        [ProtoMember(3)]
        public DataDrivenAbilityBehavior behaviors { get; set; }

        [ProtoMember(4), DefaultValue(DataDrivenAbilityUnitAction.None)]
        public DataDrivenAbilityUnitAction unitAction { get; set; }

        [ProtoMember(5)]
        public float abilityCooldown { get; set; }

        [ProtoMember(6)]
        public DataDrivenAbilityTargeter defaultTargeter { get; set; }

        [ProtoMember(7)]
        public bool autoTargetedAbility { get; set; }

        [ProtoMember(8)]
        public int priorityOffset { get; set; }

        [ProtoMember(9)]
        public float agroDistanceOffset { get; set; }

        [ProtoMember(10)]
        public List<DataDrivenAbilityModifier> modifiers { get; set; }

        [ProtoMember(11)]
        public List<DataDrivenAbilitySpecialData> specialData { get; set; }

        [ProtoMember(12)]
        public List<DataDrivenAbilityActionCallback> callbacks { get; set; }

        [ProtoMember(13)]
        public List<DataDrivenAbilityEligibility> eligibilityRequirements { get; set; }

        [ProtoMember(14)]
        public List<DataDrivenAbilitySynergy> synergyAbilities { get; set; }

        [ProtoMember(15)]
        public List<DataDrivenAbilityPerk> perks { get; set; }

        [ProtoMember(16)]
        public DataDrivenUnitAbilityUITemplate userInterfaceTemplate { get; set; }

        /// <summary>
        /// Id of the ability whose effects prefab this one uses; -1 uses its own.
        /// </summary>
        [ProtoMember(17), DefaultValue(-1)]
        public int vfxPrefabOverride { get; set; }

        public DataDrivenAbility()
        {
            // protobuf-net skips writing a value equal to its DefaultValue and leaves the property
            // as constructed on reading, so these must match the attributes; otherwise an omitted
            // -1 override would read back as 0, an ability id.
            this.unitAction = DataDrivenAbilityUnitAction.None;
            this.vfxPrefabOverride = -1;
            // Empty lists are not written, so without these an ability with no modifiers,
            // callbacks and so on would read back with null lists.
            this.modifiers = new List<DataDrivenAbilityModifier>();
            this.specialData = new List<DataDrivenAbilitySpecialData>();
            this.callbacks = new List<DataDrivenAbilityActionCallback>();
            this.eligibilityRequirements = new List<DataDrivenAbilityEligibility>();
            this.synergyAbilities = new List<DataDrivenAbilitySynergy>();
            this.perks = new List<DataDrivenAbilityPerk>();
        }

        /// <summary>
        /// The cooldown raised by Cooldown perks; null perkUpgrades leaves it unchanged.
        /// </summary>
        public float GetPerkCooldown(Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            // Only the ability's own perks are passed; those on its modifiers and targeters feed
            // their own GetPerk methods.
            return StatFunctions.GetPerkValue(abilityCooldown, AbilityPerkType.Cooldown, perks, perkUpgrades);
        }

        public override string ToString()
        {
            // Name "Dash" and id 12 give "Dash (12)"; a null name formats as empty.
            return string.Format("{0} ({1})", name, id);
        }
    }
}
