/*
 * Numbers the milestone and flow steps recorded for a player, from first-time actions through
 * connection, missions, purchases and the tutorial levels.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Steps a player completes once. The serializer fixes 0 to 13 for the FIRST_ names; the later
    /// ones follow.
    /// </summary>
    public enum FunnelEvent
    {
        FIRST_GAME_CRASH = 0,
        FIRST_GAME_ASTEROID = 1,
        FIRST_GAME_WIN = 2,
        FIRST_UNIT_HIRE = 3,
        FIRST_SHIP_UPGRADE = 4,
        FIRST_ITEM_CRAFT = 5,
        FIRST_MULTIPLIER_UPDATE = 6,
        FIRST_IAP_PURCHASE = 7,
        FIRST_FRIEND_INVITED = 8,
        FIRST_FRIEND_ACCEPTED = 9,
        FIRST_MOD_UNLOCK = 10,
        FIRST_MEDALLION_OBTAINED = 11,
        FIRST_DAILY_REWARD_CLAIMED = 12,
        FIRST_CHAT_SENT = 13,
        /// <summary>
        /// Values 14 to 22 carry on straight after FIRST_CHAT_SENT, covering connecting, login,
        /// mission selection through mission end, onboarding, and the start and rewards of a
        /// purchase.
        /// </summary>
        ConnectingToServer = 14,
        LoginCompleted = 15,
        MissionSelect = 16,
        MissionLoading = 17,
        MissionEnded = 18,
        FirstMatchStarted = 19,
        OnboardingEnd = 20,
        BeginIAPProcess = 21,
        PostIAPRewards = 22,
        OPEN_ITEMSHOP = 23,
        COMPLETE_REVIEW = 24,
        UNLOCKED_BERN = 25,
        /// <summary>
        /// Tutorial_StartFirstMission and TutorialMissionStart are separate values, 26 and 27, so
        /// an event filed under one is not counted under the other.
        /// </summary>
        Tutorial_StartFirstMission = 26,
        TutorialMissionStart = 27,
        TutorialMissionDone = 28,
        TUTORIAL_1_COMPLETED = 29,
        TUTORIAL_2_COMPLETED = 30,
        TUTORIAL_2_MISSION_COMPLETED = 31,
        tutorial_airlock = 32,
        tutorial_autoinjector = 33,
        tutorial_level1 = 34,
        tutorial_level2 = 35
    }
}
