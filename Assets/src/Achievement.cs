/// <summary>
/// The game's achievements. A value is the id of its AchievementData in the game data
/// (GameDataModel.achievements).
/// </summary>
public enum Achievement
{
    HelloUniverse,
    ReadyforBattle,
    TrainingWheelsOff,
    FreedomLivesOn,
    AThorninthePantsofEvil,
    CrasherofEvilParties,
    MadeTOXONsMostWanted,
    DeathTaxesandYou,
    TheseareMyButtKickingPants,
    PuncherofEvil,
    FighterofEvil,
    AvengerofEvil,
    CertifiedEnemyofEvil,
    AlliesinJustice,
    MyGunShootsSmallerGuns,
    DedicatedtoJustice,
    JusticeDoesntTakeHolidays,
    AOneWayTickettoHeroism,
    GatewayShuffle,
    HaveBlasterWillTravel,
    ShotHeardRoundtheVerse,
    TheHarderTheyFall,
    MakingtheRounds,
    JustWarmingUp,
    BreakingaSweat,
    ItsaBadTimetobeaBadGuy,
    TakingOuttheTrash,
    FreelanceRecycler,
    ScrapCollector,
    Backformore,
}
