/// <summary>
/// The kind of an analytics report; it is the first datum of a GameEvent.AnalyticsEvent message.
/// </summary>
public enum AnalyticsEvent
{
    Initialize,
    StartSession,
    EndSession,
    MenuOpened,
    MenuClosed,
    QueuedForMission,
    UnitChosenForMission,
    SkinPreviewed,
    MissionStarted,
    QuitMission,
    AbilityUsed,
    UnitKilled,
    UnitRevived,
    ItemGenerated,
    ItemPurchased,
    IAPStarted,
    IAPCancelled,
    IAPCompleted,
    FunnelEventStarted,
    FunnelEventCompleted,
    AchievementUnlocked,
    SocialLoginSuccess,
    RoomGenerated,
    RoomGenerationSuccess,
    RoomGenerationFailed,
    Timing
}
