using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Per-unit state kept inside PlayerData.units, keyed by unit id.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PlayerUnitData
    {
        [ProtoMember(1)]
        public int unitId { get; set; } // unique id of the unit

        [ProtoMember(2)]
        public int level { get; set; } // level of this unit

        [ProtoMember(3)]
        public int deaths { get; set; } // the amount of times the user died in this unit since last win

        [ProtoMember(4)]
        public bool hired { get; set; } // if the user has hired this unit or not

        [ProtoMember(5)]
        public List<Guid> items { get; set; } // items looted that can be used by this unit

        [ProtoMember(6)]
        public List<int> unlockedSkins { get; set; }

        [ProtoMember(7)]
        public int selectedSkin { get; set; } // the currently selected skin to be used

        [ProtoMember(8)]
        public int experience { get; set; } // the amount of experience this unit has

        [ProtoMember(9)]
        public int selectedBackpack { get; set; }

        [ProtoMember(10)]
        public Dictionary<AbilityPerkSlot, int> perkUpgrades { get; set; }

        /// <summary>
        /// Collections start empty so callers can add to them without a null check.
        /// </summary>
        public PlayerUnitData()
        {
            items = new List<Guid>();
            unlockedSkins = new List<int>();
            perkUpgrades = new Dictionary<AbilityPerkSlot, int>();
        }
    }
}
