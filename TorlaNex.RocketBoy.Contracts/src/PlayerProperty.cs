/*
 * Names keys 0 to 20 for values stored per player in a room, such as identity, chosen unit,
 * readiness and liveness flags, followed by aliases for them.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Keys of a room player's properties. Names the files use for the same property share its
    /// value.
    /// </summary>
    public enum PlayerProperty
    {
        PlayerData = 0,
        PlayerName = 1,
        UnitDataId = 2,
        UnitSkinId = 3,
        UnitLevel = 4,
        IsSetup = 5,
        IsLoaded = 6,
        IsSpawned = 7,
        PlayerUnitAlive = 8,
        NeedsGameState = 9,
        IsBot = 10,
        Connected = 11,
        Gone = 12,
        Kicked = 13,
        RoomSlot = 14,
        SelectedUnitId = 15,
        PlayerId_Player = 16,
        AUTO_PLAY_ENABLED = 17,
        PLAYER_REVIVING = 18,
        PlayerHasLocked = 19,
        PlayerHasSelectedTeam = 20,
        /// <summary>
        /// Aliases are not new keys: setting Ready and reading IsSetup reach the same dictionary
        /// entry, and ToString of such a value may return any of its names, so logs can show
        /// another spelling than the code used.
        /// </summary>
        PLAYER_DATA = PlayerData,
        UserData = PlayerData,
        Data = PlayerData,
        Name = PlayerName,
        playerName = PlayerName,
        AGENT_NAME = PlayerName,
        UnitId = UnitDataId,
        UnitTypeId = UnitDataId,
        UnitType = UnitDataId,
        SELECTED_UNIT_TYPE = UnitDataId,
        /// <summary>
        /// SelectedUnitIndex is not a separate index slot; it is key 2, shared with UnitDataId.
        /// </summary>
        SelectedUnitIndex = UnitDataId,
        CurrentCharacter = UnitDataId,
        UnitSkin = UnitSkinId,
        Level = UnitLevel,
        ReadyState = IsSetup,
        IsReady = IsSetup,
        Ready = IsSetup,
        PlayerReady = IsSetup,
        PlayerIsReady = IsSetup,
        ClientLevelLoaded = IsLoaded,
        PlayerHasSpawned = IsSpawned,
        PlayerAlive = PlayerUnitAlive,
        PlayerJoined = Connected,
        SelectedSlot = RoomSlot,
        SELECTED_UNIT_INSTANCE_ID = SelectedUnitId
    }
}
