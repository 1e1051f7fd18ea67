using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;

/// <summary>
/// NetService is used both as a multiplayer client AND a local game client.
/// Only the local provides logic and calculations based on user input, the networking service reflects the state to other clients
/// </summary>
public class NetService : IRBClientHandler
{
#region Constants

    private const string PARSE_TIMING = "NetService.ParseMessage";

#endregion

#region Global Events

    public static event Action<NetEventCode, object[]> OnEventCallback = (a, b) => { };

#endregion

#region Static Members

    /// <summary>
    /// All NetService role methods are exposted via the singleton instance
    /// </summary>
    public static NetService Instance;

    /// <summary>
    /// Gets or sets the current room.
    /// Returns null if no room has been set
    /// </summary>
    /// <value>The room.</value>
    public static NetRoomDataModel room { get; set; }

    /// <summary>
    /// Returns true if the client has a RoomDataModel that is not null
    /// </summary>
    /// <value><c>true</c> if in room; otherwise, <c>false</c>.</value>
    public static bool inRoom
    {
        get
        {
            return room != null;
        }
    }

    /// <summary>
    /// Returns true if the game is local and not in a multiplayer room
    /// </summary>
    public static bool isSinglePlayer { get; private set; }

    /// <summary>
    /// Forces the game to run in offline mode.
    /// This is a one way toggle and cannot be reversed bay design. Restart required.
    /// </summary>
    public static bool forceOffline { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is host
    /// </summary>
    /// <value><c>true</c> if this instance is host; otherwise, <c>false</c>.</value>
    public static bool isHost
    {
        get
        {
            if (!inRoom) {
                return true;
            }

            // Outside a room every client counts as host, so offline logic takes the host paths.
            return room.GetProperty<System.Guid>(RoomProperty.HostPlayerId) == Instance.netClient.Session;
        }
    }

    /// <summary>
    /// Returns the local clients player data.
    /// While singleplayer a limited filled out version is used
    /// </summary>
    /// <value>The local client.</value>
    public static NetRoomPlayerData localClient
    {
        get
        {
            if (inRoom && room.playerData.ContainsKey(Instance.netClient.Session)) {
                return room.playerData[Instance.netClient.Session];
            }

            // Falls back to the roomless data until the local session has been added to the room
            // table.
            return Instance.roomLessPlayer;
        }
    }

#endregion

#region Instance Members

    /// <summary>
    /// The network client instance
    /// </summary>
    public IRBClient netClient;

    /// <summary>
    /// Provides thread safety by excuting network messages on the thread
    /// and then assigning the actions to the main thread to run.
    /// </summary>
    private ThreadSafeQueue<Action> workerQueue = new ThreadSafeQueue<Action>();

    /// <summary>
    /// Unique identifier for network view management. Do not use
    /// </summary>
    private int uniqueId;

    private int roomSlot;

    private bool offline;

    /// <summary>
    /// The worker thread used to parse and execute net messages
    /// </summary>
    private Thread workerThread;

    /// <summary>
    /// Player data used while not in a room
    /// </summary>
    private NetRoomPlayerData roomLessPlayer;

    private Queue<Action> queuedRoomCommands = new Queue<Action>();

    #endregion

#region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="NetService"/> class.
    /// </summary>
    /// <param name="offline">If set to <c>true</c> offline.</param>
    public NetService(bool offline)
    {
        // forceOffline overrides the argument, so once it is set every later NetService runs
        // through the loopback client.
        if (forceOffline) {
            offline = true;
        }

        this.offline = offline;

        // signleplayer playerdata is virtual, not added to online tables
        if (offline) {
            netClient = new LoopbackClient();

            // The loopback client delivers callbacks later instead of at once, so local responses
            // arrive the same way server ones would.
            netClient.messageCallbackInstantly = false;
        }
        // use a client
        else {
            var tcpClient = new AsyncTcpClient();

            tcpClient.GetSupportedAddressFamily += () => {
                return IPv6Detection.Result;
            };
            netClient = tcpClient;

            netClient.messageCallbackInstantly = true;
        }

        // attach events
        netClient.OnError += (e) => {
            GLog.LogException(GLogCategory.NetService, e);
        };

        netClient.OnMessage += ParseMessage;

        Instance = this;

        // parse thread
        workerThread = new Thread(DoWorkerThread);
        workerThread.Start();

        isSinglePlayer = false;
    }

#endregion

    /// <summary>
    /// Called from the network client, possibly off the main thread. Each case decodes its payload
    /// through ThreadedDelegate and then runs its handler.
    /// </summary>
    private void ParseMessage(SerializedMessage msg)
    {
        if (msg == null) {
            GLog.LogFormat(GLogCategory.NetService, "Recieved a null message from the server");
            return;
        }

        switch (msg.msgType) {
        case MsgType.PLAYER_SESSION:
        case MsgType.Connect: {
                roomLessPlayer = new NetRoomPlayerData() { playerId = netClient.Session };
            }
            break;
        case MsgType.GetUniqueIdentifier: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<string>(),
                (deviceIdentifier) => OnGetUniqueIdentifier(deviceIdentifier));
            }
            break;
        case MsgType.Auth: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<PlayerData>(), (data) => {
                    OnAuthenticated(data);
                });
            }
            break;
        case MsgType.AssociateAccountWithId: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<GenericMessageParameters>(), (data) => {
                    OnAssociateAccountWithId(data);
                });
            }
            break;
        case MsgType.GetGlobalGameState: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<GlobalGameState>(), (data) => {
                    OnGameStateUpdated(data);
                });
            }
            break;
        case MsgType.GetPlayerData: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<PlayerData>(), (data) => {
                    OnPlayerDataUpdated(data);
                });
            }
            break;
        case MsgType.FindRoom: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<NetRoomDataModel>(), (data) => {
                    OnFoundRoom(data);
                });
            }
            break;
        case MsgType.PlayerAdd: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<NetRoomPlayerData>(), (data) => {
                    OnPlayerJoinedRoom(data);
                });
            }
            break;
        case MsgType.PlayerRemove: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<Guid>(), (data) => {
                    OnPlayerLeftRoom(data);
                });
            }
            break;
        case MsgType.Instantiate: {
                // server doesnt need to instantation messages from itself
                if (msg.senderId == netClient.Session) {
                    break;
                }

                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<InstantiateModel>(), (model) => {
                    OnInstantiate(msg.senderId, model.objectId, model.resourcePath,
                        model.transform[0], model.transform[1], model.transform[2],
                        model.data, model.recyclable);
                });
            }
            break;
        case MsgType.RPC: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<RPCModel>(), (model) => {
                    var netRPCMode = RPCInvoker.GetRPCMode(model.rpc);
                    switch (netRPCMode) {
                    case NetRPC.NetRPCMode.Others:
                    case NetRPC.NetRPCMode.LocalInstantly:
                        if (msg.senderId == netClient.Session) {
                            return;
                        }
                        break;
                    }
                    OnRPC(model.objectId, model.rpc, model.parameters);
                });
            }
            break;
        case MsgType.RoomPropertySet: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<GenericMessageParameters>(), (model) => {
                    OnRoomPropertySet((RoomProperty) (byte) model.parameters[0], model.parameters[1]);
                });
            }
            break;
        case MsgType.PlayerPropertySet: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<GenericMessageParameters>(), (model) => {
                    OnPlayerPropertySet((Guid) model.parameters[0], (PlayerProperty) (byte) model.parameters[1], model.parameters.Length > 2 ? model.parameters[2] : null);
                });
            }
            break;
        case MsgType.Event: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<GenericMessageParameters>(), (model) => {
                    OnEvent(model);
                });
            }
            break;
        case MsgType.ViewStateUpdate: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<NetViewStateModel>(), (model) => {
                    OnNetViewStateUpdate(model.objectId, model.index, model.state.data);
                });
            }
            break;
        case MsgType.Log: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<string>(), (model) => {
                    GLog.Log(GLogCategory.NetService, model);
                });
            }
            break;
        case MsgType.Disconnect:
        case MsgType.Error:
            {
                break;
            }
        case MsgType.RefreshMetadata: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<string>(), (model) => {
                    OnRefreshMetadata(model);
                });
            }
            break;
        case MsgType.GetChatRoom: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<ChatRoom>(), (model) => {
                    OnGetChatRoom(model);
                });
            }
            break;
        case MsgType.GetChatMessage: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<ChatMessage>(), (model) => {
                    OnGetChatMessage(model);
                });
            }
            break;
        case MsgType.GetFriendsList: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<List<FriendData>>(), (model) => {
                    OnGetFriendsList(model);
                });
            }
            break;
        case MsgType.JoinQueue: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<MatchmakingQueueGroup>(), (model) => {
                    OnJoinQueue(model);
                });
            }
            break;
        case MsgType.LeaveQueue: {
                ThreadedDelegate.InvokeOnMainThread(() => OnLeaveQueue());
            }
            break;
        case MsgType.GroupInviteSent: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<MatchmakingQueueGroup>(), (model) => {
                    OnGroupInvite(model);
                });
            }
            break;
        case MsgType.GroupUpdate: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<MatchmakingQueueGroup>(), (model) => {
                    OnGroupUpdate(model);
                });
            }
            break;
        case MsgType.GroupLeave: {
                ThreadedDelegate.InvokeOnMainThread(() => OnLeaveGroup());
            }
            break;
        case MsgType.Version: {
                ThreadedDelegate.InvokeOnMainThread(() => OnVersionOutOfDate());
            }
            break;
        case MsgType.Ban: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<DateTime>(), (model) => OnUserIsBanned(model));
            }
            break;
        case MsgType.ValidateAppleReceipt: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<ReceiptValidation>(), (model) => OnValidateTransaction(model));
            }
            break;
        case MsgType.GetLeaderboardPage: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<List<LeaderboardScore>>(), (model) => OnGetLeaderboardPage(model));
            }
            break;
        case MsgType.GetPlayerLeaderboardPosition: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<LeaderboardScore>(), (model) => OnGetPlayerLeaderboardPosition(model));
            }
            break;
        case MsgType.RedeemCode: {
                ThreadedDelegate.ExecuteOnThread(() => msg.GetData<List<ItemInfo>>(), (items) => OnRedeemCode(items));
            }
            break;
        default:
            GLog.LogWarningFormat(GLogCategory.NetService, "No parse method for MsgType {0}", msg.msgType);
            break;
        }
    }

    private void DoWorkerThread(object obj)
    {
        while (Instance == this) {
            // Runs queued sends one after another on a background loop; one failing action is
            // logged and does not stop the loop.
            while (workerQueue.Count > 0) {
                try {
                    var method = workerQueue.DequeueSafe();
                    if (method != null) {
                        method();
                    }
                }
                catch (Exception e) {
                    GLog.LogException(GLogCategory.NetService, e);
                }
            }
            // Sleeps 1 ms between drains so an empty queue does not spin the CPU.
            Thread.Sleep(1);
        }
    }

    ~NetService()
    {
        if (workerThread != null) {
            // Thread.Abort stops this loop if it is still running.
            workerThread.Abort();
        }
    }

#region Server Callbacks

    /// <summary>
    /// Gets the unique identifier.
    /// This is server generated on first login
    /// </summary>
    /// <param name="deviceIdentifier">The device identifier.</param>
    public void GetUniqueIdentifier(string deviceIdentifier)
    {
        // Only a SHA-256 hex hash of the device id is ever sent or stored, never the raw value.
        deviceIdentifier = HashString(deviceIdentifier);
        if (offline) {
            OnGetUniqueIdentifier(deviceIdentifier);
        }
        else {
            var msg = netClient.CreateMessage(MsgType.GetUniqueIdentifier);
            msg.SetData(deviceIdentifier);
            netClient.SendMessage(msg);
        }
    }

    /// <summary>
    /// Authenicate this instance with a device identifier.
    /// When offline true load game
    /// </summary>
    /// <param name="uniqueIdentifier">The unique identifier generated by the server from GetUniqueIdentifier()</param>
    /// <param name="deviceIdentifier">The device identifier from Game.deviceIdentifier</param>
    public void Authenicate_Device(string uniqueIdentifier, string deviceIdentifier)
    {
        deviceIdentifier = HashString(deviceIdentifier);

        if (offline) {
            Game.LoadGame();
            OnAuthenticated(Game.playerData);
        }
        else {
            var msg = netClient.CreateMessage(MsgType.Auth);
            msg.SetData(new GenericMessageParameters(AuthenticationType.DeviceId, uniqueIdentifier, deviceIdentifier));
            netClient.SendMessage(msg);
        }
    }

    /// <summary>
    /// Authenicate this instance with a username and password.
    /// When offline true load game
    /// </summary>
    /// <param name="username">Username</param>
    /// <param name="password">Password</param>
    public void Authenicate_UsernamePassword(string username, string password)
    {
        if (offline) {
            Game.LoadGame();
            OnAuthenticated(Game.playerData);
        }
        else {
            var msg = netClient.CreateMessage(MsgType.Auth);
            msg.SetData(new GenericMessageParameters(AuthenticationType.UsernamePassword, username, password));
            netClient.SendMessage(msg);
        }
    }

    /// <summary>
    /// Authenicate this instance via a 32bit Id from a previous device
    /// </summary>
    /// <param name="linkCode">Link code as 32bit integer.</param>
    public void Authenicate_LinkId(int linkCode)
    {
        var msg = netClient.CreateMessage(MsgType.Auth);
        msg.SetData(new GenericMessageParameters(AuthenticationType.LinkId, linkCode));
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Allow a device to send its identifier to an existing account.
    /// This will associate the device indentifier with the account being sent
    /// </summary>
    /// <param name="newId">New device identifier to associate with the account.</param>
    public void AssociateAccountWithId(string newId)
    {
        newId = HashString(newId);
        if (offline) {
            return;
        }

        var msg = netClient.CreateMessage(MsgType.AssociateAccountWithId);
        msg.SetData(newId);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Updates the current PlayerData on the server and broadcasts GameEvent.PlayerDataEdited
    /// </summary>
    /// <param name="data">Data.</param>
    public void EditPlayerData(PlayerData data)
    {
        if (data == null) {
            return;
        }

        if (offline) {
            OnPlayerDataUpdated(data);
        }
        else {
            var msg = netClient.CreateMessage(MsgType.SetPlayerData);
            msg.SetData(data);
            workerQueue.EnqueueSafe(() => netClient.SendMessage(msg));
        }
    }

    /// <summary>
    /// Refreshs the current PlayerData
    /// </summary>
    public void RefreshPlayerData()
    {
        var msg = netClient.CreateMessage(MsgType.GetPlayerData);
        // Offline, the current data is sent through the loopback client so it comes back as a
        // GetPlayerData response.
        if (offline && Game.playerData != null) {
            msg.SetData(Game.playerData);
        }
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Requests the game state from the server
    /// </summary>
    public void RefreshGameState()
    {
        var msg = netClient.CreateMessage(MsgType.GetGlobalGameState);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Requests to join the matchmaking queue with specific mission sets
    /// When offline, the playerdata is applied to the private NetRoomPlayerData field
    /// </summary>
    /// <param name="missions">Array of missions to join</param>
    /// <param name="singlePlayer">will join the queue as a private game instance</param>
    public void JoinQueue(string[] missions, bool singlePlayer = false)
    {
        if (offline) {
            OnJoinQueue(new MatchmakingQueueGroup {
                id = Guid.NewGuid()
            });

            var room = new NetRoomDataModel();
            room.SetProperty(RoomProperty.CreateDate, Game.utcNow);
            // With an empty missions array this throws, because Random.Range(0, 0) returns 0.
            room.SetProperty(RoomProperty.MissionId, missions[UnityEngine.Random.Range(0, missions.Length)]);
            room.SetProperty(RoomProperty.HostPlayerId, netClient.Session);
            // Random.Range with int bounds excludes the upper bound, so room ids run from 1 to
            // int.MaxValue-1.
            room.SetProperty(RoomProperty.RoomId, UnityEngine.Random.Range(1, int.MaxValue));
            room.SetProperty(RoomProperty.GameState, GameState.RoomGame);
            room.SetProperty(RoomProperty.PlayerCount, 1);
            room.SetProperty(RoomProperty.MaxPlayers, Game.buildInfo.maxPlayers);
            room.SetProperty(RoomProperty.MinPlayers, 1);
            room.SetProperty(RoomProperty.LootedItems, new List<LootedItem>());

            OnFoundRoom(room);
        }
        else {
            workerQueue.EnqueueSafe(() => {
                var msg = netClient.CreateMessage(MsgType.JoinQueue);
                msg.SetData(new JoinQueueModel {
                    missions = missions,
                    singlePlayer = singlePlayer
                });
                netClient.SendMessage(msg);
            });
        }
    }

    /// <summary>
    /// Leaves the matchmaking queue. Message is also relayed to server to remove the user if offline.
    /// this does not broadcast GameEvent.LeaveRoom. Use LeaveRoom for that.
    /// </summary>
    public void LeaveQueue()
    {
        var msg = netClient.CreateMessage(MsgType.LeaveQueue);
        netClient.SendMessage(msg);
        Game.BroadcastMessage(GameEvent.LeaveQueue);
    }

    /// <summary>
    /// Refreshes the servers metadata.
    /// </summary>
    public void RefreshMetadata()
    {
        if (offline) {
            return;
        }
        GLog.LogFormat(GLogCategory.NetService, "Refreshing metadata for version {0}", Game.buildInfo.versionNumber);
        var msg = netClient.CreateMessage(MsgType.RefreshMetadata);
        msg.SetData(Game.buildInfo.versionNumber);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Gets the chat room.
    /// </summary>
    /// <returns>The chat room.</returns>
    /// <param name="id">Identifier.</param>
    public void GetChatRoom(string id)
    {
        var msg = netClient.CreateMessage(MsgType.GetChatRoom);
        msg.SetData(id);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Sends a chat message to the specified room
    /// </summary>
    /// <returns>The chat message.</returns>
    /// <param name="roomId">Room identifier.</param>
    /// <param name="message">Message.</param>
    public void SendChatMessage(string roomId, string message)
    {
        message = ChatFilter.FilterMessage(message);
        var model = new SendChatMessageModel {
            roomId = roomId,
            language = (int) Localization.currentLanguage,
            message = message
        };
        var msg = netClient.CreateMessage(MsgType.GetChatMessage);
        msg.SetData(model);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Gets the friends list from the server
    /// </summary>
    public void GetFriendsList()
    {
        netClient.SendMessage(netClient.CreateMessage(MsgType.GetFriendsList));
    }

    /// <summary>
    /// Sets the status of the current player
    /// </summary>
    /// <param name="targetPlayer">Target player.</param>
    /// <param name="status">Status.</param>
    public void SetFriendStatus(string targetPlayer, PlayerFriendStatus status)
    {
        var msg = netClient.CreateMessage(MsgType.SetFriendStatus);
        msg.SetData(new FriendConnectionModel {
            playerId = targetPlayer,
            status = status
        });
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Invites the specified player to the groups
    /// </summary>
    /// <param name="targetPlayer">Target player identifier</param>
    public void SendGroupInvite(string targetPlayer)
    {
        var msg = netClient.CreateMessage(MsgType.GroupInviteSent).SetData(targetPlayer);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Accepts an invitation to a group.
    /// </summary>
    /// <param name="groupId">Group identifier.</param>
    public void AcceptGroupInvite(Guid groupId)
    {
        var msg = netClient.CreateMessage(MsgType.GroupAcceptInvite).SetData(groupId);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Leaves the current group
    /// </summary>
    public void LeaveGroup()
    {
        var msg = netClient.CreateMessage(MsgType.GroupLeave);
        netClient.SendMessage(msg);
    }

    public void ValidateTransaction(ReceiptValidation data)
    {
        var msg = netClient.CreateMessage(MsgType.ValidateAppleReceipt);
        msg.SetData(data);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Gets a leaderboard page.
    /// </summary>
    /// <param name="leaderboardId">Leaderboard identifier.</param>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    public void GetLeaderboardPage(string leaderboardId, int start, int end)
    {
        if (offline) {
            return;
        }
        var model = new LeaderboardPageModel {
            leaderboardId = leaderboardId,
            start = start,
            end = end
        };
        netClient.SendMessage(new SerializedMessage(MsgType.GetLeaderboardPage).SetData(model));
    }

    /// <summary>
    /// Adds a score to the leaderboard.
    /// </summary>
    /// <param name="leaderboardId">Leaderboard identifier.</param>
    /// <param name="score">Score.</param>
    public void AddLeaderboardScore(string leaderboardId, int score)
    {
        if (offline) {
            return;
        }
        workerQueue.EnqueueSafe(() => {
            var model = new LeaderboardScore {
                leaderboardId = leaderboardId,
                score = score
            };
            netClient.SendMessage(new SerializedMessage(MsgType.AddLeaderboardScore).SetData(model));
        });
    }

    /// <summary>
    /// Gets the leaderboard position of an account.
    /// </summary>
    /// <param name="leaderboardId">Leaderboard identifier.</param>
    /// <param name="playerId">Player identifier.</param>
    public void GetLeaderboardPosition(string leaderboardId, string playerId)
    {
        if (offline) {
            return;
        }
        var model = new LeaderboardScore {
            leaderboardId = leaderboardId,
            playerId = playerId
        };
        netClient.SendMessage(new SerializedMessage(MsgType.GetPlayerLeaderboardPosition).SetData(model));
    }

    public void RedeemCode(string code)
    {
        if (offline) {
            OnRedeemCode(new List<ItemInfo>());
            return;
        }

        var msg = netClient.CreateMessage(MsgType.RedeemCode);
        msg.SetData(code);
        netClient.SendMessage(msg);
    }

#endregion

#region Client Callbacks

    /// <summary>
    /// Callback with a new unique identifier.
    /// This should also be saved to PlayerPrefs manually to avoid a new account being generated.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void OnGetUniqueIdentifier(string id)
    {
        Game.Instance.stateMachineGameState.SetStateToken(GameState.RequestDeviceToken, id);
    }

    /// <summary>
    /// Callback a matchmaking room
    /// </summary>
    /// <param name="roomInfo">The room info</param>
    public void OnFoundRoom(NetRoomDataModel roomInfo)
    {
        // The room has to be set before the queued commands are replayed, because each of them
        // checks inRoom and would queue itself again otherwise.
        room = roomInfo;

        while (queuedRoomCommands.Count > 0) {
            try {
                queuedRoomCommands.Dequeue()();
            }
            catch (Exception e) {
                GLog.LogException(GLogCategory.NetService, e);
            }
        }

        // Joining comes after the replay, so players and properties that arrived early are already
        // present when the local player is added.
        JoinRoom(room.missionId);
    }

    /// <summary>
    /// Callback new GlobalGameState
    /// </summary>
    /// <param name="state">The updated game state</param>
    public void OnGameStateUpdated(GlobalGameState state)
    {
        Game.dataModel.gameState = state;
        Game.BroadcastMessage(GameEvent.GameStateRefreshed).SetData(Game.dataModel.gameState);
    }

    /// <summary>
    /// Callback new playerdata
    /// </summary>
    /// <param name="data">The updated player data</param>
    public void OnPlayerDataUpdated(PlayerData data)
    {
        Game.BroadcastMessage(GameEvent.PlayerDataEdited).SetData(data);
    }

    /// <summary>
    /// Callback when a user is authenticated with the server
    /// The game is then loaded and the menu is springed.
    /// </summary>
    /// <param name="data">Player Account Data</param>
    public void OnAuthenticated(PlayerData data)
    {
        if (data == null) {
            return;
        }

        // check account identifier against the local one
        // to check for which one has the higher version
        try {
            var localData = Game.LoadLocalData();
            if (localData != null) {
                GLog.LogFormat(GLogCategory.NetService, "Server data version {0} Local data version {1}", data.version, localData.version);
                // The higher version wins. Local data that is newer keeps the server's
                // playerIdentifier and is pushed up to the server.
                if (localData.version > data.version) {
                    localData.playerIdentifier = data.playerIdentifier;
                    data = localData;
                    EditPlayerData(data);
                    GLog.Log(GLogCategory.NetService, "Using local account version");
                }
                else {
                    GLog.Log(GLogCategory.NetService, "Using server account version");
                }
            }
            else {
                GLog.Log(GLogCategory.NetService, "No local data. Using server account version");
            }
        }
        catch (Exception e) {
            GLog.LogException(GLogCategory.NetService, e);
        }

        Game.BroadcastMessage(GameEvent.PlayerDataEdited).SetData(data)
        .OnSuccess(() => {
            Game.BroadcastMessage(GameEvent.LoadGame).SetData(data);
        })
        .OnFailure(() => {
        });
    }

    /// <summary>
    /// Response to an AssociateAccountWithId method call.
    /// </summary>
    /// <param name="data">NetGenericMessageParameters of length 2 {string newId, bool success}</param>
    public void OnAssociateAccountWithId(GenericMessageParameters data)
    {
        string newId = (string) data.parameters[0];
        bool result = (bool) data.parameters[1];
        System.Action<bool> reassociateDeviceAction = (bool useCurrentDeviceVersion) => {
            // player wishes to save the version from this device instead making this device the one in use
            if (useCurrentDeviceVersion) {
                // Adds 100 to the version so this copy beats the server copy in the version
                // comparison on the next sign-in.
                Game.playerData.version += 100;
                Game.playerData.devices.Add(newId);
                Game.deviceIdentifier = newId;
                Game.SaveGame(false);
            }

            Game.playerData = null;
            // The handler removes itself after the first reconnect, so authentication is triggered
            // only once.
            Game.GameMessageDelegate onConnectAction = null;
            onConnectAction = (GameMessage msg) => {
                Game.SwitchState(GameState.Authenticating);
                Game.Unsubscribe(GameEvent.ConnectedToServer, onConnectAction);
            };
            Game.Instance.DisconnectFromServer();
            Game.Subscribe(GameEvent.ConnectedToServer, onConnectAction);
        };

        // if the server accepts the request
        if (result) {
            reassociateDeviceAction(true);
        }
        // the server has rejected the request, prompt user
        else {
            // On rejection the third parameter has to be the server data's DateTime.
            DateTime serverDataVersion = (DateTime) data.parameters[2];
            Menu_GenericPopupModal.ShowPopup<Menu_GenericPopupModal>(
                Localization.ACCOUNT_ERROR,
                string.Format(Localization.ACCOUNT_ERROR_VERSION_CONFLICT, serverDataVersion.ToLocalTime().ToString("G")),
                Localization.ACCOUNT_ERROR_VERSION_CONFLICT_USE,
                () => {
                    reassociateDeviceAction(false);
                },
                Localization.ACCOUNT_ERROR_VERSION_CONFLICT_OVERWRITE,
                () => {
                    reassociateDeviceAction(true);
                });
        }
    }

    public void OnRefreshMetadata(string json)
    {
        Game.dataModel.LoadMetaData(json);
    }

    /// <summary>
    /// Callback with an updated friends list
    /// </summary>
    /// <param name="friends">The updated list</param>
    public void OnGetFriendsList(List<FriendData> friends)
    {
        if (friends == null) {
            friends = new List<FriendData>();
        }

        var oldList = Game.playerData.friendsList;

        Game.playerData.friendsList = friends;
        Game.BroadcastMessage(GameEvent.PlayerDataEdited).SetData(Game.playerData);
        GLog.LogFormat(GLogCategory.NetService, "Got {0} friends from server", friends.Count);

        // fire online events
        for (int i = 0; i < oldList.Count; i++) {
            for (int j = 0; j < friends.Count; j++) {
                if (oldList[i].Equals(friends[j])) {
                    string otherName = string.Empty;
                    // find the other statuses displayName
                    foreach (var status in friends[j].statuses) {
                        if (status.Key == Game.playerData.playerIdentifier) {
                            continue;
                        }
                        otherName = status.Key;
                    }
                    // Compares the other member's status before and after; only an Offline to
                    // not-Offline change shows a notice. Friend entries must contain the other
                    // member's key, or the indexer throws.
                    var oldStatus = oldList[i].statuses[otherName].onlineStatus == PlayerOnlineStatus.Offline;
                    var newStatus = friends[j].statuses[otherName].onlineStatus != PlayerOnlineStatus.Offline;
                    if (oldStatus && newStatus) {
                        Menu_NotificationBar.ShowNotification(Localization.MENU_NOTIFICATION_FRIEND_ONLINE_TITLE,
                            string.Format(Localization.MENU_NOTIFICATION_FRIEND_ONLINE_DESC, friends[j].statuses[otherName].displayName));
                    }
                }
            }
        }

        // find new friends if count grows
        if (oldList.Count < friends.Count) {
            for (int i = 0; i < friends.Count; i++) {
                bool foundMatchInOldList = false;
                for (int j = 0; j < oldList.Count; j++) {
                    if (oldList[j].Equals(friends[i])) {
                        foundMatchInOldList = true;
                        break;
                    }
                }
                // if the item wasnt found, fire notification
                if (!foundMatchInOldList) {
                    foreach (var status in friends[i].statuses) {
                        if (status.Key != Game.playerData.playerIdentifier) {
                            Menu_NotificationBar.ShowNotification(Localization.MENU_NOTIFICATION_FRIEND_REQUEST_TITLE,
                                string.Format(Localization.MENU_NOTIFICATION_FRIEND_REQUEST_DESC, status.Value.displayName));
                        }
                    }
                }
            }
        }
    }

    public void OnGetChatRoom(ChatRoom room)
    {
        if (room == null) {
            return;
        }
        Game.BroadcastMessage(GameEvent.GetChatRoom).SetData(room);
    }

    public void OnGetChatMessage(ChatMessage message)
    {
        if (message == null) {
            return;
        }
        Game.BroadcastMessage(GameEvent.RecievedChatMessage).SetData(message);
    }

    public void OnJoinQueue(MatchmakingQueueGroup group)
    {
        Game.BroadcastMessage(GameEvent.JoinQueue).SetData(group);
    }

    public void OnLeaveQueue()
    {
        Game.BroadcastMessage(GameEvent.LeaveQueue);
        // if no other player is in the group, leave the group on logout
        if (Game.queueGroup != null && Game.queueGroup.memberPlayerIds.Count == 1) {
            LeaveGroup();
        }
    }

    public void OnGroupInvite(MatchmakingQueueGroup group)
    {
        Game.BroadcastMessage(GameEvent.GroupInviteRecieved).SetData(group);
    }

    public void OnGroupUpdate(MatchmakingQueueGroup group)
    {
        Game.BroadcastMessage(GameEvent.GroupUpdate).SetData(group);
    }

    public void OnLeaveGroup()
    {
        Game.BroadcastMessage(GameEvent.GroupLeave);
    }

    public void OnVersionOutOfDate()
    {
        // forceOffline only affects NetService instances built after this point; the current
        // connection stays as it is.
        forceOffline = true;
        ThreadedDelegate.ExecuteDelayed(3, () => {
            Menu_GenericPopupModal.ShowPopup<Menu_GenericPopupModal>(
            Localization.MENU_POPUP_OFFLINE_PLAY_WARNING_TITLE.ToUpperInvariant(),
            Localization.ERROR_VERSION_OUT_OF_DATE,
            Localization.GENERIC_OK);
        });
    }

    public void OnUserIsBanned(DateTime banDate)
    {
        forceOffline = true;

        var popup = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/BannedOverlay"));
        UnityEngine.Object.DontDestroyOnLoad(popup);
        var text = popup.GetComponentInChildren<UnityEngine.UI.Text>();
        text.text = string.Format(Localization.MENU_OVERLAY_BANNED, banDate.ToLocalTime().ToString("G"));

        ThreadedDelegate.ExecuteNextFrame(() => {
            // Time scale is set a frame later so the overlay is drawn before the game freezes.
            Time.timeScale = 0;
        });
    }

    public void OnValidateTransaction(ReceiptValidation data)
    {
        Game.Instance.CompletePendingTransaction(data);
    }

    public void OnGetLeaderboardPage(List<LeaderboardScore> scores)
    {
        Game.BroadcastMessage(GameEvent.GetLeaderboardPage, scores);
    }

    public void OnGetPlayerLeaderboardPosition(LeaderboardScore score)
    {
        if (score == null) {
            return;
        }
        Game.BroadcastMessage(GameEvent.GetPlayerLeaderboardPosition, score);
    }

    public void OnRedeemCode(List<ItemInfo> items)
    {
        Game.BroadcastMessage(GameEvent.VerifiedRedeemCode, items, false);
    }

#endregion

#region Helpers

    /// <summary>
    /// Joins a match
    /// </summary>
    /// <param name="roomId">Match the user wishes to join</param>
    public void JoinRoom(Guid roomId)
    {
        // Resets the per-room view counter so ids restart in this client's block for the new room.
        Instance.uniqueId = 0;

        var guid = netClient.Session;
        // Takes the first four bytes of the session Guid as an int and stores it as RoomSlot; it
        // is replaced once OnPlayerJoinedRoom computes the sorted slot.
        var unique = BitConverter.ToInt32(guid.ToByteArray(), 0);
        var playerData = new NetRoomPlayerData { playerId = netClient.Session };
        // Carries over properties that were set through SetPlayerProperty while no room existed,
        // then overwrites the join-time ones below.
        playerData.properties = roomLessPlayer.properties;
        playerData.SetProperty(PlayerProperty.Name, Game.playerData.displayName)
                  .SetProperty(PlayerProperty.RoomSlot, unique)
                  .SetProperty(PlayerProperty.IsReady, false)
                  .SetProperty(PlayerProperty.Kicked, false)
                  .SetProperty(PlayerProperty.Gone, false)
                  .SetProperty(PlayerProperty.IsBot, false)
                  .SetProperty(PlayerProperty.IsLoaded, false);
        playerData.SetProperty(PlayerProperty.UserData, Game.playerData);

        AddPlayerToRoom(roomId, playerData);
    }

    /// <summary>
    /// Adds the player to the current match
    /// </summary>
    /// <param name="roomId">Global identifier of the match</param>
    /// <param name="playerData">Local player data.</param>
    public void AddPlayerToRoom(Guid roomId, NetRoomPlayerData playerData)
    {
        var msg = netClient.CreateMessage(MsgType.PlayerAdd);

        msg.SetData(playerData);
        netClient.SendMessage(msg);

        // Adds the local player at once without waiting for the server to echo it back; the
        // duplicate check in OnPlayerJoinedRoom drops the echo.
        OnPlayerJoinedRoom(playerData);
    }

    /// <summary>
    /// Removes the player from room.
    /// Only possible if you are the host of the room or
    /// the player is a bot.
    /// To disconnect your player from the room use LeaveRoom()
    /// </summary>
    /// <param name="id">Identifier of the player</param>
    public void RemovePlayerFromRoom(Guid playerId)
    {
        // Only ids for bots go through; ids not found in the table are sent as well.
        if (room.playerData.ContainsKey(playerId) && !room.playerData[playerId].GetProperty<bool>(PlayerProperty.IsBot)) {
            GLog.LogError(GLogCategory.NetService, "You cannot forcefully remove players that are not bots");
            return;
        }

        var msg = netClient.CreateMessage(MsgType.PlayerRemove);
        msg.SetData(playerId);
        netClient.SendMessage(msg);
    }

    /// <summary>
    /// Leaves the room.
    /// This sends a message to the server removing the player from the room
    /// </summary>
    public void LeaveRoom()
    {
        if (room != null) {
            // The room is cleared first, so localClient below returns the roomless player, whose
            // id is the session.
            room = null;
            isSinglePlayer = false;

            var msg = netClient.CreateMessage(MsgType.PlayerRemove);
            msg.SetData(localClient.playerId);
            netClient.SendMessage(msg);

            Game.BroadcastMessage(GameEvent.LeaveRoom);

            // if no other player is in the group, leave the group on logout
            if (Game.queueGroup != null && Game.queueGroup.memberPlayerIds.Count == 1) {
                LeaveGroup();
            }
        }
    }

#endregion

#region Instantiation & RPCs

    /// <summary>
    /// Instantiate the specified Resource.
    /// </summary>
    public void Instantiate(
        int uniqueId, string resource,
        SerializedVector3 position, SerializedVector3 rotation, SerializedVector3 scale,
        GenericMessageParameters instantiationData, bool recyclable)
    {
        if (!inRoom) {
            GLog.LogError(GLogCategory.NetService, "Cannot instantiate when not in a room");
            return;
        }

        var msg = netClient.CreateMessage(MsgType.Instantiate);
        // serialize the data on the worker thread
        var model = new InstantiateModel {
            objectId = uniqueId,
            resourcePath = resource,
            transform = new[] {
                position, rotation, scale
            },
            data = instantiationData,
            recyclable = recyclable
        };
        workerQueue.EnqueueSafe(() => {
            msg.SetData(model);
            netClient.SendMessage(msg);
        });
    }

    /// <summary>
    /// Safe RPC to alow others to execute methods on un-owned objects
    /// </summary>
    public void RPC(int uniqueId, byte RPCMethod, GenericMessageParameters rpcData)
    {
        if (!inRoom) {
            return;
        }

        // skip sending RPC to self if were in an offline/singleplayer room
        if (RPCInvoker.GetRPCMode(RPCMethod) == NetRPC.NetRPCMode.LocalInstantly
            && room.GetProperty<int>(RoomProperty.PlayerCount) <= 1) {
            return;
        }

        workerQueue.EnqueueSafe(() => {
            // convert unity types for sending
            if (rpcData != null && rpcData.parameters != null) {
                // Vector3 and Quaternion are swapped for serializable types in place, so the
                // caller's rpcData array changes after the call returns.
                for (int i = 0; i < rpcData.parameters.Length; i++) {
                    if (rpcData.parameters[i] is Quaternion) {
                        rpcData.parameters[i] = ((Quaternion) rpcData.parameters[i]).ToSerializedQuaternion();
                    }
                    else if (rpcData.parameters[i] is Vector3) {
                        rpcData.parameters[i] = ((Vector3) rpcData.parameters[i]).ToSerializedVector();
                    }
                }
            }
            var model = new RPCModel {
                objectId = uniqueId,
                rpc = RPCMethod,
                parameters = rpcData
            };
            var msg = netClient.CreateMessage(MsgType.RPC);
            msg.SetData(model);
            netClient.SendMessage(msg);
        });
    }

    /// <summary>
    /// Sets a network player's property and sends them to all other players
    /// This also allows you to set the killedBy, score and kills of your own userdata
    /// If this is called locally without a room instance. it instantly executes in callback.
    /// </summary>
    public void SetPlayerProperty(Guid player, PlayerProperty key, object value)
    {
        // set locally
        if (inRoom) {
            // sanitize local player
            if (room.playerData.ContainsKey(player)) {
                room.playerData[player].SetProperty(key, value);
            }

            // The message keeps a reference to value, which is serialized later on the worker
            // thread; mutating a reference-type value after this call can change what is sent.
            workerQueue.EnqueueSafe(() => {
                var msg = netClient.CreateMessage(MsgType.PlayerPropertySet);
                msg.SetData(new GenericMessageParameters(player, (byte) key, value));
                netClient.SendMessage(msg);
            });
        }
        else {
            // With no room, the change goes straight to the local callback and nothing is sent.
            OnPlayerPropertySet(player, key, value);
        }

        // The roomless copy is always updated too, so properties set while in a room also carry
        // over into the next JoinRoom.
        roomLessPlayer.SetProperty(key, value);
    }

    /// <summary>
    /// Sets a room property and sends it to all players
    /// </summary>
    public void SetRoomProperty(RoomProperty key, object value)
    {
        if (inRoom) {
            room.SetProperty(key, value);

            workerQueue.EnqueueSafe(() => {
                var msg = netClient.CreateMessage(MsgType.RoomPropertySet);
                msg.SetData(new GenericMessageParameters(key, value));
                // The local copy is changed at once and the send is queued on the worker, so the
                // local value can be ahead of what other clients see.
                netClient.SendMessage(msg);
            });
        }
        else {
            GLog.LogWarning(GLogCategory.NetService, "Cannot set room properties when no in a room");
        }
    }

    /// <summary>
    /// Sends a global event to all players
    /// </summary>
    public void SendEvent(NetEventCode eventCode, params object[] args)
    {
        // The event code is put at index 0 as a byte, and OnEvent reads it back from the same
        // place, so args start at index 1.
        object[] argsWithCode = new object[args.Length + 1];
        argsWithCode[0] = (byte) eventCode;
        System.Array.Copy(args, 0, argsWithCode, 1, args.Length);

        SendEvent(new GenericMessageParameters(argsWithCode));
    }

    public void SendEvent(GenericMessageParameters eventData)
    {
        workerQueue.EnqueueSafe(() => {
            var msg = netClient.CreateMessage(MsgType.Event);
            msg.SetData(eventData);
            netClient.SendMessage(msg);
        });
    }

    public void SendNetViewStateUpdate(int objectId, int index, object state)
    {
        // View state is not sent with one player or fewer. This also dereferences room, so it
        // throws when there is no room.
        if (room.GetProperty<int>(RoomProperty.PlayerCount) <= 1) {
            return;
        }

        workerQueue.EnqueueSafe(() => {
            var model = new NetViewStateModel();
            model.objectId = objectId;
            model.index = index;

            // convert unity types for sending
            if (state is Quaternion) {
                state = ((Quaternion) state).ToSerializedQuaternion();
            }
            else if (state is Vector3) {
                state = ((Vector3) state).ToSerializedVector();
            }
            model.state = new GenericMessageData(state);

            var msg = netClient.CreateMessage(MsgType.ViewStateUpdate);
            msg.SetData(model);
            netClient.SendMessage(msg);
        });
    }

    public void OnInstantiate(Guid ownerId, int uniqueId, string resource, SerializedVector3 position, SerializedVector3 rotation, SerializedVector3 scale, GenericMessageParameters instantiationData, bool recyclable)
    {
        // Spawns for an owner who has not joined yet are retried every 3 seconds until that player
        // is in the room; this has no limit.
        if (!room.playerData.ContainsKey(ownerId)) {
            GLog.LogWarningFormat(GLogCategory.NetService, "Delaying spawning of object {0} until owner joins", resource);
            ThreadedDelegate.ExecuteDelayed(3, () => {
                OnInstantiate(ownerId, uniqueId, resource, position, rotation, scale, instantiationData, recyclable);
            });
            return;
        }
             
        // skip instantiated on self when local
        if (room.GetProperty<int>(RoomProperty.PlayerCount) <= 1) {
            return;
        }

        GameObject instance = null;
        if (recyclable) {
            instance = Recycler.Instantiate(resource.Load<GameObject>(), position.ToVector3(), Quaternion.Euler(rotation.ToVector3()));
        }
        else {
            instance = (GameObject) UnityEngine.Object.Instantiate(resource.Load<GameObject>(), position.ToVector3(), Quaternion.Euler(rotation.ToVector3()));
        }

        instance.transform.localScale = scale.ToVector3();

        // add a view if one is not present
        var view = instance.GetOrAdd<NetView>();
        view.SetOwner(room.playerData[ownerId]);
        view.SetUniqueId(uniqueId);
        if (instantiationData != null) {
            view.instantiationData = instantiationData.parameters;
        }
    }

    public void OnPlayerJoinedRoom(NetRoomPlayerData playerData)
    {
        // A join can arrive before FindRoom sets the room; it is queued and replayed in
        // OnFoundRoom.
        if (!inRoom) {
            queuedRoomCommands.Enqueue(() => {
                OnPlayerJoinedRoom(playerData);
            });
            GLog.LogFormat(GLogCategory.NetService, "Queued player data {0}", playerData.playerId);
            return;
        }

        if (room.playerData.ContainsKey(playerData.playerId)) {
            GLog.LogFormat(GLogCategory.NetService, "Player {0} is already in the room", playerData.playerId);
            return;
        }

        GLog.LogFormat(GLogCategory.NetService, "Player {0} joined the room", playerData.playerId);

        playerData.SetProperty(PlayerProperty.Connected, true);
        room.playerData.Add(playerData.playerId, playerData);

        // get roomSlot
        var sortedIds = room.playerData.Keys.ToPooledList();
        // Sorts by the string form of the Guid so every client, with the same player set, computes
        // the same order and the same slots.
        sortedIds.Sort((Guid x, Guid y) => {
            return x.ToString().CompareTo(y.ToString());
        });
        // The slot is 1-based; if the local session is not yet in the room IndexOf gives -1, so
        // the slot becomes 0.
        roomSlot = sortedIds.IndexOf(netClient.Session) + 1;
        sortedIds.ReturnToPool();

        // The slot is recomputed and sent again on every join, because a new id can sort ahead of
        // existing ones and shift them.
        SetPlayerProperty(localClient.playerId, PlayerProperty.RoomSlot, roomSlot);
        GLog.LogFormat(GLogCategory.NetService, "Local player is in slot {0}", roomSlot);

        // tell the host
        if (playerData.playerId == netClient.Session) {
            Game.BroadcastMessage(GameEvent.InRoom);

            // clear single player if no data (offline) or missonId found (online)
            roomLessPlayer = new NetRoomPlayerData { playerId = netClient.Session };
            isSinglePlayer = false;
            string missionId = room.GetProperty<string>(RoomProperty.MissionId);
            foreach (var mission in Game.dataModel.missions) {
                if (mission.Value.scenes.Contains(missionId) && mission.Value.skipBriefing) {
                    isSinglePlayer = true;
                    break;
                }
            }
        }

        // host sets operation data
        if (isHost) {
            List<string> missionNames = new List<string>();
            // Collects MISSION_NAME_<MISSION>_<i> keys until the lookup returns the key itself,
            // which means there is no translation. Index 0 is always added, so the list is never
            // empty and the random pick below is always valid. At most 100 names are collected.
            for (int i = 0; i < 100; i++) {
                var missionId = room.GetProperty<string>(RoomProperty.MissionId);
                string missionNameResource = string.Format("MISSION_NAME_{0}_{1}", missionId.ToUpperInvariant(), i);
                string missionName = Localization.GetString(missionNameResource);
                if (missionName == missionNameResource && i > 0) {
                    break;
                }
                missionNames.Add(missionNameResource);
            }
            SetRoomProperty(RoomProperty.MissionName, missionNames[UnityEngine.Random.Range(0, missionNames.Count)]);
            SetRoomProperty(RoomProperty.ObjectiveCount, 0);
            SetRoomProperty(RoomProperty.ClassCount, new Dictionary<UnitClassType, int>());
            SetRoomProperty(RoomProperty.LootedItems, new List<LootedItem>());
        }

        Game.BroadcastMessage(GameEvent.RoomPlayerAdded).SetData(playerData);

        // send all playerdata to the player
        if (playerData.playerId != netClient.Session) {
            foreach (var player in room.playerData) {
                // Existing members only send back their own data, and the host also sends bot
                // data, so a newcomer gets each entry once rather than from every client.
                bool isLocalPlayerOrAnyBotIfHost = player.Key == netClient.Session || (isHost && player.Value.GetProperty<bool>(PlayerProperty.IsBot));
                if (isLocalPlayerOrAnyBotIfHost) {
                    GLog.LogFormat(GLogCategory.NetService, "Resending playerdata {0} to player {1}", player.Key, playerData.playerId);
                    var msg = netClient.CreateMessage(MsgType.PlayerAdd);
                    msg.SetData(player.Value);
                    netClient.SendMessage(msg);
                }
            }
        }
    }

    public void OnPlayerLeftRoom(Guid playerId)
    {
        if (inRoom) {
            // remove the palyer instantly if bot
            if (room.playerData.ContainsKey(playerId) && room.playerData[playerId].GetProperty<bool>(PlayerProperty.IsBot)) {
                room.playerData.Remove(playerId);
                Game.BroadcastMessage(GameEvent.RoomPlayerRemoved).SetData(playerId);
                return;
            }

            SetPlayerProperty(playerId, PlayerProperty.Connected, false);
            SetPlayerProperty(playerId, PlayerProperty.IsBot, true);
            SetPlayerProperty(playerId, PlayerProperty.Gone, true);
            // Migration runs after the player is marked disconnected and bot, so
            // MigrateToNewHost's filter skips the player who left.
            MigrateToNewHost(playerId);

            // may be local user getting killed
            if (playerId == localClient.playerId) {
                roomLessPlayer = new NetRoomPlayerData { playerId = netClient.Session };
            }

            // reset player count
            if (isHost) {
                // The host recounts only connected non-bot players and republishes that count as
                // PlayerCount.
                int count = 0;
                foreach (var player in room.playerData) {
                    if (player.Value.GetProperty<bool>(PlayerProperty.Connected) && !player.Value.GetProperty<bool>(PlayerProperty.IsBot)) {
                        count++;
                    }
                }
                SetRoomProperty(RoomProperty.PlayerCount, count);
            }

            Game.BroadcastMessage(GameEvent.RoomPlayerRemoved).SetData(playerId);
        }
    }

    public void OnPlayerPropertySet(Guid playerId, PlayerProperty key, object value)
    {
        // local player is in the room
        if (inRoom) {
            if (room.playerData.ContainsKey(playerId)) {
                room.playerData[playerId].SetProperty(key, value);

                // A Connected=false update from another client triggers host migration on every
                // client, which matches OnPlayerLeftRoom.
                if (key == PlayerProperty.Connected && !(bool) value) {
                    MigrateToNewHost(playerId);
                }

                Game.BroadcastMessage(GameEvent.RoomPlayerPropertyChanged).SetData(playerId, key, value);
            }
        }
        // local player is single play and the update is for the current local player without a room instance
        else if (!inRoom && playerId == roomLessPlayer.playerId) {
            Game.BroadcastMessage(GameEvent.RoomPlayerPropertyChanged).SetData(playerId, key, value);
        }
        // local player is not in a room and the state is not for the local player
        else {
            // Updates for other players that arrive with no room are kept and applied once a room
            // is found.
            queuedRoomCommands.Enqueue(() => {
                OnPlayerPropertySet(playerId, key, value);
            });
            GLog.LogFormat(GLogCategory.NetService, "Queued player property data {0} {1} = {2}", playerId, key, value);
        }
    }

    public void OnRPC(int uniqueId, byte RPCMethod, GenericMessageParameters rpcData)
    {
        // get the view
        var view = NetView.Find(uniqueId);
        if (view == null) {
            return;
        }

        // ignore rpcs from the local use if not owner
        var mode = RPCInvoker.GetRPCMode(RPCMethod);
        if (mode == NetRPC.NetRPCMode.OwnerOnly && !view.isOwner) {
            return;
        }

        // do note allow rcpc as long as the current serialization time has not passed
        if (Time.frameCount < view.rpcWaitFrame) {
            ThreadedDelegate.ExecuteNextFrame(() => {
                OnRPC(uniqueId, RPCMethod, rpcData);
            });
            return;
        }

        // invoke the method
        var type = RPCInvoker.GetClassType(RPCMethod);
        var methodName = RPCInvoker.GetMethodName(RPCMethod);
        var cachedComponent = view.gameObject.GetComponent(type);
        if (cachedComponent == null) {
            return;
        }
        Type[] types = emptyTypeArray;
        if (rpcData != null && rpcData.parameters != null) {
            types = new Type[rpcData.parameters.Length];
            for (int i = 0; i < rpcData.parameters.Length; i++) {
                // convert unity types from sending
                if (rpcData.parameters[i] is SerializedQuaternion) {
                    rpcData.parameters[i] = ((SerializedQuaternion) rpcData.parameters[i]).ToQuaternion();
                }
                else if (rpcData.parameters[i] is SerializedVector3) {
                    rpcData.parameters[i] = ((SerializedVector3) rpcData.parameters[i]).ToVector3();
                }
                // Parameter types come from the runtime values, so the RPC method's signature must
                // match them exactly; a null parameter throws here.
                types[i] = rpcData.parameters[i].GetType();
            }
        }
        // No match for the name and argument types throws, and the worker or main thread caller
        // logs it.
        var method = GetCachedRPCMethod(RPCMethod, types, type);
        if (method == null) {
            throw new ArgumentException(string.Format("Invalid argument count or type for RPC {0}: {1} Parameters: {2}",
                RPCMethod, methodName, rpcData != null ? rpcData.parameters.Length : 0));
        }

        if (rpcData == null) {
            method.Invoke(cachedComponent, null);
        }
        else {
            method.Invoke(cachedComponent, rpcData.parameters);
        }
    }

    public void OnRoomPropertySet(RoomProperty key, object value)
    {
        // room is not setup yet. Queue data to be injected later
        if (inRoom) {
            room.SetProperty(key, value);
            Game.BroadcastMessage(GameEvent.RoomSettingsUpdated).SetData(key, value);
        }
        // not in a room, update later
        else {
            queuedRoomCommands.Enqueue(() => {
                OnRoomPropertySet(key, value);
            });
        }
    }

    /// <summary>
    /// Raises the event event.
    /// </summary>
    public void OnEvent(GenericMessageParameters eventData)
    {
        GLog.LogFormat(GLogCategory.NetService, "OnEvent {0}",
            eventData != null && eventData.parameters.Length > 1 ? eventData.parameters[1] : null);
        // Throws if eventData is null or empty, even though the log line above allows for null.
        OnEventCallback((NetEventCode) (byte) eventData.parameters[0], eventData.parameters);
    }

    public void OnNetViewStateUpdate(int objectId, int index, object state)
    {
        var view = NetView.Find(objectId);
        if (view == null) {
            return;
        }

        // convert unity types from sending
        if (state is SerializedQuaternion) {
            state = ((SerializedQuaternion) state).ToQuaternion();
        }
        else if (state is SerializedVector3) {
            state = ((SerializedVector3) state).ToVector3();
        }

        view.UpdateState(index, state);
    }

#endregion

    #region Unused

    public void SetQueueSize(int size)
    {
    }

    public void SetQueueTimeout(int timeout)
    {
    }

    public void ResetPlayer()
    {
    }

    public void SetMetadata(string json)
    {
    }

    #endregion

#region Utils

    private void MigrateToNewHost(Guid playerId)
    {
        var hostId = room.GetProperty<Guid>(RoomProperty.HostPlayerId);

        // find a host to give host duties to
        // everyone should run this code locally, it wont actually set the host status unless this client is the new host
        if (hostId == playerId) {
            GLog.Log(GLogCategory.NetService, "Host left, assigning a new host");
            var playersInRoomList = new List<NetRoomPlayerData>(room.playerData.Values);
            playersInRoomList.RemoveAll((q) => {
                return !q.GetProperty<bool>(PlayerProperty.Connected) || q.GetProperty<bool>(PlayerProperty.IsBot) == true;
            });
            playersInRoomList.Sort((NetRoomPlayerData x, NetRoomPlayerData y) => {
                // Orders candidates by ascending RoomSlot by subtraction; slots come from the
                // Guid-derived value set in JoinRoom or from the sorted index set when a player
                // joins, so the difference can overflow when large slot values of opposite sign
                // meet.
                return x.GetProperty<int>(PlayerProperty.RoomSlot) - y.GetProperty<int>(PlayerProperty.RoomSlot);
            });
            if (playersInRoomList.Count > 0) {
                if (playersInRoomList[0].playerId == localClient.playerId) {
                    SetRoomProperty(RoomProperty.HostPlayerId, localClient.playerId);
                    // Lowers PlayerCount by one for the departed host, based on this client's
                    // current value.
                    SetRoomProperty(RoomProperty.PlayerCount, room.GetProperty<int>(RoomProperty.PlayerCount) - 1);
                }
                NetView.MigrateHost(playersInRoomList[0].playerId, offline);
                GLog.LogFormat(GLogCategory.NetService, "New host assigned: {0}", playersInRoomList[0].playerId);
            }
            else {
                GLog.LogError(GLogCategory.NetService, "No players left that match the host requirements");
            }
        }
        else {
            // When a non-host leaves, its views go to the current host.
            NetView.MigrateHost(hostId, offline);
            GLog.LogFormat(GLogCategory.NetService, "Migrated {0} views to host {1}", playerId, hostId);
        }
    }

    /// <summary>
    /// Helper method to hash sensitive information
    /// </summary>
    public static string HashString(string input)
    {
        var hashType = new SHA256Managed();
        var encoding = new UTF8Encoding();
        byte[] plaintext = encoding.GetBytes(input);
        byte[] hashData = hashType.ComputeHash(plaintext);
        // Gives 64 uppercase hex characters with no dashes. The same input always gives the same
        // output, so server lookups can match it.
        return BitConverter.ToString(hashData).Replace("-", string.Empty);
    }

    /// <summary>
    /// Helper to get a unique viewID 
    /// </summary>
    public static int GetUniqueId()
    {
        Instance.uniqueId++;
        // Builds view ids as roomSlot * 100000 + counter, so each slot gets its own block; for
        // example slot 2 and the 7th call gives 200007. Past 99999 objects a client runs into the
        // next slot's block, and a large slot overflows int.
        return Instance.roomSlot * 100000 + Instance.uniqueId;
    }

#endregion

#region Wrappers & Helpers

    /// <summary>
    /// Instantiates a network object
    /// </summary>
    public static GameObject Instantiate(string assetPath, bool recylable, params object[] instantiationdata)
    {
        var resource = assetPath.Load<GameObject>();
        return Instantiate(assetPath, resource.transform.position, resource.transform.rotation, resource.transform.localScale, recylable, instantiationdata);
    }

    /// <summary>
    /// Instantiates a network object
    /// </summary>
    public static GameObject Instantiate(string assetPath, Vector3 position, bool recylable, params object[] instantiationdata)
    {
        var resource = assetPath.Load<GameObject>();
        return Instantiate(assetPath, position, resource.transform.rotation, resource.transform.localScale, recylable, instantiationdata);
    }

    /// <summary>
    /// Instantiates a network object
    /// </summary>
    public static GameObject Instantiate(string assetPath, Vector3 position, Quaternion rotation, bool recylable, params object[] instantiationdata)
    {
        var resource = assetPath.Load<GameObject>();
        return Instantiate(assetPath, position, rotation, resource.transform.localScale, recylable, instantiationdata);
    }

    /// <summary>
    /// Instantiates a network object
    /// </summary>
    public static GameObject Instantiate(string assetPath, Vector3 position, Quaternion rotation, Vector3 scale, bool recylable, params object[] instantiationdata)
    {
        // Throws instead of spawning a local-only object when there is no room.
        if (!inRoom) {
            throw new Exception("You cannot call Instantiate when not inside a room");
        }

        var resource = assetPath.Load<GameObject>();

        GameObject instance = null;
        if (recylable) {
            instance = Recycler.Instantiate(resource, position, rotation);
        }
        else {
            instance = (GameObject) UnityEngine.Object.Instantiate<GameObject>(resource, position, rotation);
        }

        instance.transform.localScale = scale;

        var view = instance.GetOrAdd<NetView>();
        int uniqueId = GetUniqueId();
        view.SetUniqueId(uniqueId);
        view.SetOwner(room.playerData[Instance.netClient.Session]);
        view.instantiationData = instantiationdata;

        GenericMessageParameters instantiationModel = null;
        // An empty data array is sent as null, and receivers treat that as having no instantiation
        // data.
        if (instantiationdata.Length > 0) {
            instantiationModel = new GenericMessageParameters(instantiationdata);
        }
        Instance.Instantiate(uniqueId, assetPath, position.ToSerializedVector(), rotation.eulerAngles.ToSerializedVector(), scale.ToSerializedVector(), instantiationModel, recylable);

        return instance;
    }

    /// <summary>
    /// Destroys the Unity GameObject for all clients
    /// </summary>
    /// <param name="gameObject">Game object to destroy</param>
    public static void Destroy(GameObject gameObject)
    {
        var view = gameObject.GetComponent<NetView>();
        if (view) {
            // The destroy is sent as an RPC, so objects without a NetView are left alone.
            view.RPC(NetRPCMethod.NetworkDestroy_NetView);
        }
    }

    public static MethodInfo GetCachedRPCMethod(byte RPCMethod, Type[] types, Type type = null)
    {
        if (types == null) {
            types = emptyTypeArray;
        }
        var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        if (type == null) {
            type = RPCInvoker.GetClassType(RPCMethod);
        }
        var methodName = RPCInvoker.GetMethodName(RPCMethod);
        // Looks up public and non-public instance methods by exact parameter types; a null type
        // list is treated as an empty one.
        return type.GetMethod(methodName, flags, null, types, null);
    }

    static Type[] emptyTypeArray = new Type[] {
    };

#endregion
}
