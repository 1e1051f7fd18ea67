/*
 * Keys 0 to 21 for values a room shares with its players, from mission and host through loot,
 * rewards, seed and score, followed by aliases.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Keys of a room's properties. Names the files use for the same property share its value.
    /// </summary>
    public enum RoomProperty : byte
    {
        /// <summary>
        /// The byte base caps keys at 255. An alias such as LOOT reads and writes the LootedItems
        /// entry, and ToString may print either name.
        /// </summary>
        MissionId = 0,
        HostPlayerId = 1,
        RoomId = 2,
        CreateDate = 3,
        GameState = 4,
        PlayerCount = 5,
        MinPlayers = 6,
        MaxPlayers = 7,
        IsBalanced = 8,
        ReadyTimeout = 9,
        LootedItems = 10,
        ClassKilled = 11,
        XPAward = 12,
        SoftCurrencyAward = 13,
        MissionName = 14,
        ObjectiveCount = 15,
        MissionStartTime = 16,
        Seed = 17,
        PlayerGroup = 18,
        LogicServerId = 19,
        ROOM_FAILED_DURATION_COUNTDOWN = 20,
        SCORE = 21,
        CurrentMission = MissionId,
        Host = HostPlayerId,
        RoomHost = HostPlayerId,
        MissionLoot = LootedItems,
        LOOT = LootedItems,
        UnlockedItems = LootedItems,
        ClassCount = ClassKilled,
        Experience = XPAward,
        EXPERIENCE = XPAward,
        SoftCurrency = SoftCurrencyAward,
        ReadyCountdown = ReadyTimeout,
        Name = MissionName
    }
}
