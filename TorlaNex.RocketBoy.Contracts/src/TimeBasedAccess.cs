using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// The days of the week on which something, such as a mission, is open.
    /// </summary>
    [ProtoContract]
    [Serializable]
    public class TimeBasedAccess
    {
        [ProtoMember(1)]
        public Dictionary<DayOfWeek, bool> days { get; set; }

        public TimeBasedAccess()
        {
            this.days = new Dictionary<DayOfWeek, bool>();
        }

        /// <summary>
        /// A day that is not listed is closed.
        /// </summary>
        public bool IsAccessible(DateTime time)
        {
            bool open;
            return this.days.TryGetValue(time.DayOfWeek, out open) && open;
        }
    }
}
