using ProtoBuf;
using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Contracts
{
    [ProtoContract]
    [System.Serializable]
    public class LeaderboardReward
    {
        //Use this with Mathf.RoundToInt(100 / percentage) to estimate how many trophies or id's are being included and test your logic
        [ProtoMember(1)]
        public float percentage { get; set; }

        /// <summary>
        /// Starts empty rather than null; entries are resolved through ItemInfo.GetItem.
        /// </summary>
        [ProtoMember(2)]
        public List<ItemInfo> itemRewards { get; set; }

        public LeaderboardReward()
        {
            this.itemRewards = new List<ItemInfo>();
        }
    }
}
