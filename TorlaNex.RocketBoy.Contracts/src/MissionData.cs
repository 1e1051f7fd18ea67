/*
 * Adds a scene list, a briefing flag and availability settings to a purchasable mission
 * definition, and makes missions compare and hash by id alone.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class MissionData : PurchasableItem
    {
        [ProtoMember(1)]
        public List<string> scenes { get; set; }

        [ProtoMember(2)]
        public bool skipBriefing { get; set; }

        [ProtoMember(3)]
        public TimeBasedAccess enabledTimes { get; set; }

        [ProtoMember(4)]
        public bool alwaysAvailable { get; set; }

        public MissionData()
        {
            this.scenes = new List<string>();
        }

        /// <summary>
        /// Hash and Equals both use only id, so two MissionData instances with the same id act as
        /// one key in sets and dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id;
        }

        public override bool Equals(object obj)
        {
            return obj is MissionData && ((MissionData)obj).id == this.id;
        }

        /// <summary>
        /// Id 7 with scenes A and B gives "7: A, B". With no scenes, the trim leaves "7:".
        /// </summary>
        public override string ToString()
        {
            var sc = this.id + ": ";
            for(int i = 0; i < this.scenes.Count; i++)
            {
                sc += this.scenes[i] + ", ";
            }
            sc = sc.TrimEnd(new char[]{' ', ','});
            return sc;
        }
    }
}
