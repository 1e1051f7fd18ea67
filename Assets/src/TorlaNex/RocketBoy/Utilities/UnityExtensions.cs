using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// Dictionary helpers; the extension form of AddOrUpdate is CollectionExtensions.AddOrUpdate.
    /// </summary>
    public static class UnityExtensions
    {
        /// <summary>
        /// Sets the value of key, adding the key when it is new.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
