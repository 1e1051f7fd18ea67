/*
 * Per-player record serialized with protobuf, covering experience, inventory, units, currencies,
 * friends, timed unlocks, medallions, achievements and more. The constructor creates the
 * collections so the helpers can index them at once. The helpers read and clamp values, or prune
 * expired entries against a UTC time the caller supplies. GenerateDefaultAccount builds a fresh
 * record stamped with version 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts
{
    [Serializable]
    [ProtoContract]
    public class PlayerData
    {
        [ProtoMember(1)]
        public int experience { get; set; } // amount of xp the user has

        /// <summary>
        /// error: true makes any use of this member a compile error, while its ProtoMember tag
        /// stays declared.
        /// </summary>
        [Obsolete("No longer used", true)]
        [ProtoMember(2)]
        public int selectedShip { get; set; }

        [ProtoMember(3)]
        public Dictionary<Guid, LootedItem> inventory { get; set; } // items in the user's inventory

        [ProtoMember(4)]
        public Dictionary<int, PlayerUnitData> units { get; set; }

        [ProtoMember(5)]
        public string displayName { get; set; }

        [ProtoMember(6)]
        public List<string> devices { get; set; }

        [ProtoMember(7)]
        public DateTime lastModified { get; set; }

        [ProtoMember(8)]
        public List<FunnelEvent> completedFunnels { get; set; }

        [ProtoMember(9)]
        public Dictionary<ThirdPartyIdentifiers, string> thirdPartyIdentifiers { get; set; }

        [Obsolete("No longer used", true)]
        [ProtoMember(10)]
        public DateTime lastEnergyAdded { get; set; }

        [ProtoMember(11)]
        public Dictionary<CurrencyType, int> currency { get; set; }

        [ProtoMember(12)]
        public ulong version { get; set; }

        [ProtoMember(13)]
        public List<TimedPurchasableItem> timedUnlockItems { get; set; }

        [ProtoMember(14)]
        public List<FriendData> friendsList { get; set; }

        [Obsolete("No longer used", true)]
        [ProtoMember(15)]
        public List<int> ships { get; set; }

        [ProtoMember(16)]
        public List<Guid> chatRooms { get; set; }

        [ProtoMember(17)]
        public string playerIdentifier { get; set; }

        [ProtoMember(18)]
        public Dictionary<int, int> achievementProgress { get; set; }

        [ProtoMember(19)]
        public List<DateTime> latestLogins { get; set; }

        [ProtoMember(20)]
        public List<string> pushNotificationIdentifiers { get; set; }

        [ProtoMember(21)]
        public string currentLanguage { get; set; }

        [ProtoMember(22)]
        public Dictionary<int, DateTime> medallions { get; set; }

        [ProtoMember(23)]
        public List<ItemInfo> unclaimedItems { get; set; }

        [ProtoMember(24)]
        public int dailyRewardCounter { get; set; }

        [ProtoMember(25)]
        public string clientVersion { get; set; }

        /// <summary>
        /// Creates each non-obsolete collection, so a new record starts with empty, non-null
        /// collections.
        /// </summary>
        public PlayerData()
        {
            inventory = new Dictionary<Guid, LootedItem>();
            units = new Dictionary<int,PlayerUnitData>();
            devices = new List<string>();
            thirdPartyIdentifiers = new Dictionary<ThirdPartyIdentifiers,string>();
            currency = new Dictionary<CurrencyType,int>();
            completedFunnels = new List<FunnelEvent>();
            timedUnlockItems = new List<TimedPurchasableItem>();
            friendsList = new List<FriendData>();
            chatRooms = new List<Guid>();
            achievementProgress = new Dictionary<int, int>();
            latestLogins = new List<DateTime>();
            pushNotificationIdentifiers = new List<string>();
            medallions = new Dictionary<int, DateTime>();
            unclaimedItems = new List<ItemInfo>();
        }

        public int GetCurrency(CurrencyType type)
        {
            // Reading an unknown currency inserts it with 0, so this getter changes the
            // dictionary.
            if (!currency.ContainsKey(type))
                currency.Add(type, 0);
            
            return currency[type];
        }

        public void SetCurrency(CurrencyType type, int newAmount)
        {
            // Negative amounts are clamped to 0, so SetCurrency(type, -5) stores 0.
            newAmount = Math.Max(0, newAmount);
            if (!currency.ContainsKey(type))
            {
                currency.Add(type, newAmount);
                return;
            }

            currency[type] = newAmount;
        }

        public int GetUnitLevel(int unit, GameDataGlobals globals)
        {
            // The level comes from the unit's experience through StatFunctions, not from its
            // stored level field. A unit not in the dictionary counts as level 1.
            if (units.ContainsKey(unit))
                return StatFunctions.GetLevelFromXP(units[unit].experience, globals);

            return 1;
        }

        public int GetUnitSkin(int unit)
        {
            // A unit not in the dictionary reports skin 0.
            if (units.ContainsKey(unit))
                return units[unit].selectedSkin;

            return 0;
        }

        public int CheckTimedUnlocks(DateTime utcNow)
        {
            int previousCount = timedUnlockItems.Count;
            // Walks backwards so RemoveAt never shifts an item that has not yet been visited. The
            // test is strict, so an item ending exactly at utcNow is kept.
            for (int i = timedUnlockItems.Count-1; i >= 0; i--)
            {
                if (timedUnlockItems[i].unlockedEndTime < utcNow)
                    timedUnlockItems.RemoveAt(i);
            }

            // check for expired medallions
            var keys = PooledList<int>.Get();
            // Expired medallion keys are gathered first, because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (var pair in medallions)
                if (pair.Value < utcNow)
                    keys.Add(pair.Key);

            for (int i = 0; i < keys.Count; i++)
                medallions.Remove(keys[i]);
            keys.ReturnToPool(false);
            
            // Counts only the removed timed unlocks, not medallions: three items with one expired
            // returns 1.
            return previousCount - timedUnlockItems.Count;
        }

        public void UnlockMedallion(int id, DateTime endTime)
        {
            // Inserts or overwrites, so unlocking the same id again replaces its end time.
            if (!medallions.ContainsKey(id))
                medallions.Add(id, endTime);
            else
                medallions[id] = endTime;
        }

        public TimedPurchasableItem GetTimedUnlock(PurchasableItem item)
        {
            // Returns the first item whose IsUnlocked accepts the given item, or null if none
            // does.
            for (int i = 0; i < timedUnlockItems.Count; i++)
                if (timedUnlockItems[i].IsUnlocked(item))
                    return timedUnlockItems[i];
            return null;
        }

        public static PlayerData GenerateDefaultAccount()
        {
            // Only lastModified and version are set here. Every collection starts empty from the
            // constructor.
            return new PlayerData
            {
                lastModified = DateTime.UtcNow,
                version = 1,
            };
        }

        public bool IsAchievementComplete(AchievementData achievement)
        {
            // A missing progress entry counts as 0.
            return GetAchievementProgress(achievement) >= achievement.maxProgress;
        }

        public float GetAchievementPercentage(AchievementData achievement)
        {
            if (achievementProgress.ContainsKey(achievement.id))
                return Math.Min((float)achievementProgress[achievement.id] / achievement.maxProgress * 100f, 100f);
            return 0f;
        }

        public int GetAchievementProgress(AchievementData achievement)
        {
            int progress = 0;
            // TryGetValue sets progress to 0 when the id is missing.
            achievementProgress.TryGetValue(achievement.id, out progress);
            return progress;
        }

        public void SetAchievementProgress(AchievementData achievement, int progress)
        {
            // Only the upper bound is clamped: with max 10, progress 15 stores 10, while a
            // negative value is kept as it is.
            progress = Math.Min(achievement.maxProgress, progress);
            if (!achievementProgress.ContainsKey(achievement.id))
                achievementProgress.Add(achievement.id, progress);
            else
                achievementProgress[achievement.id] = progress;
        }
    }
}
