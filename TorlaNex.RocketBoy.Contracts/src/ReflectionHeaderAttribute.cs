/*
 * Attribute that attaches a header string to whatever it decorates.
 */
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    public class ReflectionHeaderAttribute : Attribute
    {
        public string header { get; set; }

        public ReflectionHeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
