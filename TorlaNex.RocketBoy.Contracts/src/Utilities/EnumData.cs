using System;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// The values of an enum known only as a Type at run time, one per distinct value.
    /// </summary>
    public class EnumData
    {
        public readonly List<object> values = new List<object>();

        EnumData(Type type)
        {
            foreach (object value in Enum.GetValues(type))
                if (!values.Contains(value))
                    values.Add(value);
        }

        public static EnumData Get(Type type)
        {
            return new EnumData(type);
        }
    }
}
