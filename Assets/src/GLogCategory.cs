/// <summary>
/// The subsystem a GLog line belongs to; it is written in front of the message.
/// </summary>
public enum GLogCategory
{
    _NotAssigned,
    DEFAULT,
    All,
    ABILITY,
    ASSETLOADER,
    BOOTSTRAP,
    BROADCAST,
    BUILD,
    CLIENT,
    COMMON,
    Debug,
    EVENTS,
    GAME,
    Game = GAME,
    Gameplay,
    GAMESTATE,
    GAMEUNIT,
    GENERAL,
    LEVEL,
    Level = LEVEL,
    LEVELMANAGER,
    PER_LEVEL_MANAGER,
    Menu,
    Misc,
    NetService,
    Network,
    PATHFINDING,
    RENDERER,
    Spawning,
    UI,
    VFX,
    Video,
    XPItemSales
}
