using System;

namespace UnityEngine
{
    /// <summary>
    /// The game's helpers that sit beside the engine's types, so every script that uses
    /// UnityEngine sees them.
    /// </summary>
    public static class UnityExtensions
    {
        public enum Axis
        {
            X,
            Y,
            Z
        }

        /// <summary>
        /// Whether every bit of flag is set in value.
        /// </summary>
        public static bool HasFlag(Enum value, Enum flag)
        {
            long bits = Convert.ToInt64(flag);
            return (Convert.ToInt64(value) & bits) == bits;
        }
    }
}
