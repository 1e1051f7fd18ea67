using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// A Dictionary whose lookups, adds and indexer lock it when used through this type.
    /// </summary>
    public class ThreadSafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public new TValue this[TKey key]
        {
            get
            {
                lock (this)
                    return base[key];
            }
            set
            {
                lock (this)
                    base[key] = value;
            }
        }

        public new bool ContainsKey(TKey key)
        {
            lock (this)
                return base.ContainsKey(key);
        }

        public new void Add(TKey key, TValue value)
        {
            lock (this)
                base.Add(key, value);
        }
    }
}
