/*
 * Numbers every request and event kind exchanged between client and server, 0 to 39, grouped from
 * connection and auth through rooms, chat, friends, groups and leaderboards.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    /// <summary>
    /// Message kinds on the wire; SerializedMessage carries one as a byte.
    /// </summary>
    public enum MsgType : byte
    {
        /// <summary>
        /// The explicit numbers are what gets sent, so a new kind must take an unused value, and
        /// renumbering an existing one makes each side misread the other's messages.
        /// </summary>
        PING = 0,
        GetTime = 1,
        PLAYER_SESSION = 2,
        Connect = 3,
        Disconnect = 4,
        Error = 5,
        Log = 6,
        Version = 7,
        Auth = 8,
        Ban = 9,
        GetUniqueIdentifier = 10,
        AssociateAccountWithId = 11,
        GetPlayerData = 12,
        SetPlayerData = 13,
        RefreshMetadata = 14,
        GetGlobalGameState = 15,
        RedeemCode = 16,
        ValidateAppleReceipt = 17,
        JoinQueue = 18,
        LeaveQueue = 19,
        FindRoom = 20,
        PlayerAdd = 21,
        PlayerRemove = 22,
        RoomPropertySet = 23,
        PlayerPropertySet = 24,
        Event = 25,
        RPC = 26,
        Instantiate = 27,
        ViewStateUpdate = 28,
        GetChatRoom = 29,
        GetChatMessage = 30,
        GetFriendsList = 31,
        SetFriendStatus = 32,
        GroupInviteSent = 33,
        GroupAcceptInvite = 34,
        GroupLeave = 35,
        GroupUpdate = 36,
        AddLeaderboardScore = 37,
        GetLeaderboardPage = 38,
        GetPlayerLeaderboardPosition = 39
    }
}
