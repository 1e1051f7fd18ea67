using System;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// Cached values of an enum, one per distinct value (aliases appear once), with the name of
    /// each value at the same index.
    /// </summary>
    public static class EnumData<T>
    {
        public static readonly List<T> values = new List<T>();
        public static readonly List<string> names = new List<string>();
        public static readonly int count;

        static EnumData()
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (values.Contains(value))
                    continue;
                values.Add(value);
                names.Add(Enum.GetName(typeof(T), value));
            }
            count = values.Count;
        }
    }
}
