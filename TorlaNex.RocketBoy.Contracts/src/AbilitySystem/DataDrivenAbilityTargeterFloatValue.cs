using System;
using System.Collections.Generic;

using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// A targeter number (size or range) given as a minimum and maximum, read as the maximum, a
    /// random value between them or a point between them picked by a curve, then raised by perks.
    /// </summary>
    [ProtoContract]
    public class DataDrivenAbilityTargeterFloatValue
    {
        static readonly Random random = new Random();

        [ProtoMember(1)]
        public DataDrivenAbilityTargeterFloatValueMode mode { get; set; }

        [ProtoMember(2)]
        public float minValue { get; set; }

        [ProtoMember(3)]
        public float maxValue { get; set; }

        [ProtoMember(4)]
        public DataDrivenAbilityCurve curve { get; set; }

        [ProtoMember(5)]
        public List<DataDrivenAbilityPerk> perks { get; set; }

        public DataDrivenAbilityTargeterFloatValue()
        {
            this.perks = new List<DataDrivenAbilityPerk>();
        }

        /// <summary>
        /// getCurve samples the curve (0 gives the minimum, 1 the maximum); perkUpgrades may be
        /// null, which leaves the value unchanged.
        /// </summary>
        public float GetValue(Func<DataDrivenAbilityCurve, float> getCurve, Dictionary<AbilityPerkSlot, int> perkUpgrades)
        {
            float value;
            switch (mode)
            {
                case DataDrivenAbilityTargeterFloatValueMode.RANDOM:
                    lock (random)
                    {
                        value = minValue + (float)random.NextDouble() * (maxValue - minValue);
                    }
                    break;
                case DataDrivenAbilityTargeterFloatValueMode.CURVE:
                    value = minValue + (maxValue - minValue) * getCurve(curve);
                    break;
                default:
                    value = maxValue;
                    break;
            }

            return StatFunctions.GetPerkValue(value, AbilityPerkType.Value, perks, perkUpgrades);
        }
    }
}
