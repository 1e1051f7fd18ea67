/*
 * Attribute that attaches a property name string to whatever it decorates.
 */
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    public class ReflectionSearchableMetaAttribute : Attribute
    {
        public string propertyName { get; set; }

        public ReflectionSearchableMetaAttribute(string propertyName)
        {
            this.propertyName = propertyName;
        }
    }
}
