using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// Picks keys with probability proportional to their integer weights, from one shared random
    /// source.
    /// </summary>
    public static class WeightedRandomization
    {
        public static System.Random random = new System.Random();

        /// <summary>
        /// Weights of 0 or less are never picked; returns default(T) when no weight is positive.
        /// </summary>
        public static T Choose<T>(Dictionary<T, int> weights)
        {
            int total = 0;
            foreach (var pair in weights)
                if (pair.Value > 0)
                    total += pair.Value;

            if (total <= 0)
                return default(T);

            int roll = random.Next(0, total);
            foreach (var pair in weights)
            {
                if (pair.Value <= 0)
                    continue;
                if (roll < pair.Value)
                    return pair.Key;
                roll -= pair.Value;
            }
            return default(T);
        }
    }
}
