// Stand-in for the game's server: a plain in-memory server that speaks the client's framing
// (varint length + protobuf SerializedMessage) and answers the requests NetService sends.
// Usage: GameServer.exe <loopback address> <port> [metadata.json] [minPlayers]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TorlaNex.RocketBoy.Contracts;

namespace TorlaNex.RocketBoy.Server
{
    public class GameServer
    {
        public const int roomSize = 4;

        public int port;
        public string metadataJson;
        /// <summary>
        /// How many players a room waits for before the host fills the free slots with bots.
        /// </summary>
        public int minPlayers = 2;
        /// <summary>
        /// Called with each message a client sends, before it is handled.
        /// </summary>
        public Action<Connection, SerializedMessage> received = (c, msg) => { };
        /// <summary>
        /// The current leaderboards, one per LeaderboardType, listed in the global game state.
        /// </summary>
        public List<Leaderboard> currentLeaderboards = new List<Leaderboard>
        {
            new Leaderboard { id = "loot_collected", type = LeaderboardType.Loot },
            new Leaderboard { id = "missions_completed", type = LeaderboardType.Wins },
            new Leaderboard { id = "kill_bosses", type = LeaderboardType.Unit, additionalInfo = { { "class", ((int)UnitClassType.Boss).ToString() } } },
            new Leaderboard { id = "unit_kills_41", type = LeaderboardType.HumanUnitKill, additionalInfo = { { "unitId", "41" } } }
        };

        private TcpListener listener;
        private List<Connection> connections = new List<Connection>();
        private Dictionary<string, PlayerData> accounts = new Dictionary<string, PlayerData>();
        private Dictionary<string, string> devices = new Dictionary<string, string>();
        private List<ServerRoom> rooms = new List<ServerRoom>();
        private int roomCount;
        private Random random = new Random();
        private Dictionary<string, ChatRoom> chatRooms = new Dictionary<string, ChatRoom>();
        private Dictionary<string, List<Connection>> chatMembers = new Dictionary<string, List<Connection>>();
        private List<FriendData> friendships = new List<FriendData>();
        private Dictionary<Guid, MatchmakingQueueGroup> groups = new Dictionary<Guid, MatchmakingQueueGroup>();
        private Dictionary<string, Dictionary<string, LeaderboardScore>> leaderboards = new Dictionary<string, Dictionary<string, LeaderboardScore>>();

        public static void Main(string[] args)
        {
            TypeModelSerializer.SetSerializer(new Serializer());
            var server = new GameServer(args[0], int.Parse(args[1]));
            if (args.Length > 2)
            {
                server.metadataJson = File.ReadAllText(args[2]);
            }
            if (args.Length > 3)
            {
                server.minPlayers = int.Parse(args[3]);
            }
            server.Start();
            Console.WriteLine("Game server stand-in listening on {0}:{1}", args[0], server.port);
            Thread.Sleep(Timeout.Infinite);
        }

        public GameServer(string address, int port)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
            foreach (var board in currentLeaderboards)
            {
                board.startTime = DateTime.UtcNow.Date;
                board.endTime = board.startTime.AddDays(7);
            }
        }

        public void Start()
        {
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (this)
            {
                foreach (var c in connections)
                {
                    c.client.Close();
                }
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var c = new Connection(listener.AcceptTcpClient());
                    lock (this)
                    {
                        connections.Add(c);
                        c.Send(new SerializedMessage(MsgType.PLAYER_SESSION) { senderId = c.session });
                        c.Send(new SerializedMessage(MsgType.Connect) { senderId = c.session });
                    }
                    new Thread(() => ReceiveLoop(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        private void ReceiveLoop(Connection c)
        {
            try
            {
                SerializedMessage msg;
                while ((msg = c.Receive()) != null)
                {
                    lock (this)
                    {
                        Handle(c, msg);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Connection {0} closed: {1}", c.session, e.Message);
            }
            lock (this)
            {
                connections.Remove(c);
                LeaveRoom(c);
                LeaveGroup(c);
                foreach (var members in chatMembers.Values)
                {
                    members.Remove(c);
                }
            }
            c.client.Close();
        }

        private void Handle(Connection c, SerializedMessage msg)
        {
            received(c, msg);
            switch (msg.msgType)
            {
                case MsgType.PING:
                    c.Send(msg);
                    break;
                case MsgType.GetTime:
                    Reply(c, MsgType.GetTime, DateTime.UtcNow.ToBinary());
                    break;
                case MsgType.GetUniqueIdentifier:
                    {
                        string id;
                        if (!devices.TryGetValue(msg.GetData<string>(), out id))
                        {
                            id = Guid.NewGuid().ToString();
                        }
                        Reply(c, MsgType.GetUniqueIdentifier, id);
                        break;
                    }
                case MsgType.Auth:
                    {
                        var parameters = msg.GetData<GenericMessageParameters>().parameters;
                        c.playerId = Convert.ToString(parameters[1]);
                        if (string.IsNullOrEmpty(c.playerId))
                        {
                            break;
                        }
                        var account = Account(c);
                        if (account == null)
                        {
                            account = PlayerData.GenerateDefaultAccount();
                            account.playerIdentifier = c.playerId;
                            accounts[c.playerId] = account;
                        }
                        if ((AuthenticationType)parameters[0] == AuthenticationType.DeviceId)
                        {
                            devices[(string)parameters[2]] = c.playerId;
                        }
                        Reply(c, MsgType.Auth, account);
                        break;
                    }
                case MsgType.AssociateAccountWithId:
                    {
                        string newId = msg.GetData<string>();
                        devices[newId] = c.playerId;
                        Reply(c, MsgType.AssociateAccountWithId, new GenericMessageParameters(newId, true));
                        break;
                    }
                case MsgType.GetPlayerData:
                    Reply(c, MsgType.GetPlayerData, Account(c));
                    break;
                case MsgType.SetPlayerData:
                    {
                        var data = msg.GetData<PlayerData>();
                        if (data != null)
                        {
                            data.playerIdentifier = c.playerId;
                            accounts[c.playerId] = data;
                        }
                        break;
                    }
                case MsgType.RefreshMetadata:
                    if (metadataJson != null)
                    {
                        Reply(c, MsgType.RefreshMetadata, metadataJson);
                    }
                    break;
                case MsgType.GetGlobalGameState:
                    {
                        var state = new GlobalGameState { playersOnline = connections.Count };
                        foreach (var board in currentLeaderboards)
                        {
                            board.totalPlayers = Ranked(board.id).Count;
                            state.currentLeaderboards.Add(board);
                        }
                        Reply(c, MsgType.GetGlobalGameState, state);
                        break;
                    }
                case MsgType.JoinQueue:
                    JoinQueue(c, msg.GetData<JoinQueueModel>());
                    break;
                case MsgType.LeaveQueue:
                    if (c.group != null)
                    {
                        c.group.isQueued = false;
                    }
                    c.Send(new SerializedMessage(MsgType.LeaveQueue));
                    break;
                case MsgType.PlayerRemove:
                    if (msg.GetData<Guid>() == c.session)
                    {
                        LeaveRoom(c);
                    }
                    else
                    {
                        RelayToRoom(c, msg);
                    }
                    break;
                case MsgType.RoomPropertySet:
                    if (c.room != null)
                    {
                        c.room.properties.Add(msg);
                    }
                    RelayToRoom(c, msg);
                    break;
                case MsgType.PlayerAdd:
                case MsgType.PlayerPropertySet:
                case MsgType.Instantiate:
                case MsgType.RPC:
                case MsgType.ViewStateUpdate:
                case MsgType.Event:
                    RelayToRoom(c, msg);
                    break;
                case MsgType.GetChatRoom:
                    {
                        var room = ChatRoomOf(msg.GetData<string>());
                        if (!chatMembers[room.id].Contains(c))
                        {
                            chatMembers[room.id].Add(c);
                        }
                        room.userCount = chatMembers[room.id].Count;
                        Reply(c, MsgType.GetChatRoom, room);
                        break;
                    }
                case MsgType.GetChatMessage:
                    {
                        var model = msg.GetData<SendChatMessageModel>();
                        var room = ChatRoomOf(model.roomId);
                        var message = new ChatMessage
                        {
                            messageId = Guid.NewGuid(),
                            senderId = c.playerId,
                            sendTime = DateTime.UtcNow,
                            chatRoomId = room.id,
                            senderDisplayName = Name(c),
                            language = model.language,
                            message = model.message
                        };
                        room.messages.Add(message);
                        var reply = new SerializedMessage(MsgType.GetChatMessage).SetData(message);
                        foreach (var other in connections.Where(q => q == c || InChat(q, room.id)))
                        {
                            other.Send(reply);
                        }
                        break;
                    }
                case MsgType.GetFriendsList:
                    SendFriends(c);
                    break;
                case MsgType.SetFriendStatus:
                    SetFriendStatus(c, msg.GetData<FriendConnectionModel>());
                    break;
                case MsgType.GroupInviteSent:
                    {
                        string target = msg.GetData<string>();
                        if (c.group == null)
                        {
                            JoinGroup(c, new MatchmakingQueueGroup { id = Guid.NewGuid() });
                        }
                        foreach (var other in connections.Where(q => q.playerId == target))
                        {
                            Reply(other, MsgType.GroupInviteSent, c.group);
                        }
                        Reply(c, MsgType.GroupUpdate, c.group);
                        break;
                    }
                case MsgType.GroupAcceptInvite:
                    {
                        MatchmakingQueueGroup group;
                        if (groups.TryGetValue(msg.GetData<Guid>(), out group) && c.group != group)
                        {
                            LeaveGroup(c);
                            JoinGroup(c, group);
                        }
                        break;
                    }
                case MsgType.GroupLeave:
                    LeaveGroup(c);
                    c.Send(new SerializedMessage(MsgType.GroupLeave));
                    break;
                case MsgType.AddLeaderboardScore:
                    {
                        var score = msg.GetData<LeaderboardScore>();
                        Dictionary<string, LeaderboardScore> board;
                        if (!leaderboards.TryGetValue(score.leaderboardId, out board))
                        {
                            leaderboards[score.leaderboardId] = board = new Dictionary<string, LeaderboardScore>();
                        }
                        LeaderboardScore total;
                        if (!board.TryGetValue(c.playerId, out total))
                        {
                            board[c.playerId] = total = new LeaderboardScore { leaderboardId = score.leaderboardId, playerId = c.playerId };
                        }
                        total.playerDisplayName = Name(c);
                        total.score += score.score;
                        break;
                    }
                case MsgType.GetLeaderboardPage:
                    {
                        var page = msg.GetData<LeaderboardPageModel>();
                        Reply(c, MsgType.GetLeaderboardPage, Ranked(page.leaderboardId).Where(q => q.position >= page.start && q.position < page.end).ToList());
                        break;
                    }
                case MsgType.GetPlayerLeaderboardPosition:
                    {
                        var score = msg.GetData<LeaderboardScore>();
                        Reply(c, MsgType.GetPlayerLeaderboardPosition, Ranked(score.leaderboardId).FirstOrDefault(q => q.playerId == score.playerId));
                        break;
                    }
                case MsgType.RedeemCode:
                    Reply(c, MsgType.RedeemCode, new List<ItemInfo>());
                    break;
                case MsgType.ValidateAppleReceipt:
                    {
                        var receipt = msg.GetData<ReceiptValidation>() ?? new ReceiptValidation();
                        receipt.isValid = false;
                        Reply(c, MsgType.ValidateAppleReceipt, receipt);
                        break;
                    }
            }
        }

        private static void Reply(Connection c, MsgType type, object data)
        {
            var msg = new SerializedMessage(type);
            if (data != null)
            {
                msg.SetData(data);
            }
            c.Send(msg);
        }

        private PlayerData Account(Connection c)
        {
            PlayerData account;
            return accounts.TryGetValue(c.playerId, out account) ? account : null;
        }

        private string Name(Connection c)
        {
            var account = Account(c);
            return account != null && account.displayName != null ? account.displayName : c.playerId;
        }

        private void JoinQueue(Connection c, JoinQueueModel model)
        {
            if (c.group == null)
            {
                JoinGroup(c, new MatchmakingQueueGroup { id = Guid.NewGuid() });
            }
            c.group.isQueued = true;
            Reply(c, MsgType.JoinQueue, c.group);

            LeaveRoom(c);
            var room = model.singlePlayer ? null : rooms.FirstOrDefault(q => q.maxPlayers > q.players.Count && model.missions.Contains(q.mission));
            if (room == null)
            {
                room = new ServerRoom { number = ++roomCount, mission = model.missions[0], maxPlayers = model.singlePlayer ? 1 : roomSize, seed = random.Next() };
                rooms.Add(room);
            }
            room.players.Add(c);
            c.room = room;

            var found = new NetRoomDataModel { missionId = room.id };
            found.SetProperty(RoomProperty.CreateDate, room.created);
            found.SetProperty(RoomProperty.MissionId, room.mission);
            found.SetProperty(RoomProperty.HostPlayerId, room.players[0].session);
            found.SetProperty(RoomProperty.RoomId, room.number);
            found.SetProperty(RoomProperty.GameState, GameState.RoomGame);
            found.SetProperty(RoomProperty.PlayerCount, room.players.Count);
            found.SetProperty(RoomProperty.MaxPlayers, room.maxPlayers);
            found.SetProperty(RoomProperty.MinPlayers, Math.Min(minPlayers, room.maxPlayers));
            found.SetProperty(RoomProperty.Seed, room.seed);
            Reply(c, MsgType.FindRoom, found);
            foreach (var property in room.properties)
            {
                c.Send(property);
            }
            var count = new SerializedMessage(MsgType.RoomPropertySet).SetData(new GenericMessageParameters(RoomProperty.PlayerCount, room.players.Count));
            foreach (var other in room.players)
            {
                other.Send(count);
            }
        }

        private void RelayToRoom(Connection c, SerializedMessage msg)
        {
            if (c.room == null)
            {
                return;
            }
            msg.senderId = c.session;
            foreach (var other in c.room.players)
            {
                other.Send(msg);
            }
        }

        private void LeaveRoom(Connection c)
        {
            var room = c.room;
            if (room == null)
            {
                return;
            }
            room.players.Remove(c);
            c.room = null;
            if (room.players.Count == 0)
            {
                rooms.Remove(room);
                return;
            }
            var left = new SerializedMessage(MsgType.PlayerRemove) { senderId = c.session }.SetData(c.session);
            foreach (var other in room.players)
            {
                other.Send(left);
            }
        }

        private void JoinGroup(Connection c, MatchmakingQueueGroup group)
        {
            groups[group.id] = group;
            group.memberPlayerIds.Add(c.playerId);
            group.memberDisplayNames.Add(Name(c));
            c.group = group;
            SendGroupUpdate(group);
        }

        private void LeaveGroup(Connection c)
        {
            var group = c.group;
            if (group == null)
            {
                return;
            }
            int index = group.memberPlayerIds.IndexOf(c.playerId);
            if (index >= 0)
            {
                group.memberPlayerIds.RemoveAt(index);
                group.memberDisplayNames.RemoveAt(index);
            }
            c.group = null;
            if (group.memberPlayerIds.Count == 0)
            {
                groups.Remove(group.id);
            }
            SendGroupUpdate(group);
        }

        private void SendGroupUpdate(MatchmakingQueueGroup group)
        {
            group.isFull = group.memberPlayerIds.Count >= roomSize;
            foreach (var member in connections.Where(q => q.group == group))
            {
                Reply(member, MsgType.GroupUpdate, group);
            }
        }

        private ChatRoom ChatRoomOf(string id)
        {
            ChatRoom room;
            if (!chatRooms.TryGetValue(id, out room))
            {
                Guid groupId;
                room = new ChatRoom { id = id };
                room.type = id == ChatRoom.globalChatRoom ? ChatRoomType.GLOBAL
                    : Guid.TryParse(id, out groupId) && groups.ContainsKey(groupId) ? ChatRoomType.GROUP
                    : ChatRoomType.PLAYER_1_TO_1;
                chatRooms[id] = room;
                chatMembers[id] = new List<Connection>();
            }
            return room;
        }

        private bool InChat(Connection c, string roomId)
        {
            return chatMembers[roomId].Contains(c)
                || (c.group != null && c.group.id.ToString() == roomId)
                || friendships.Any(q => q.chatRoomId == roomId && q.statuses.ContainsKey(c.playerId));
        }

        private void SetFriendStatus(Connection c, FriendConnectionModel model)
        {
            var friendship = friendships.FirstOrDefault(q => q.statuses.ContainsKey(c.playerId) && q.statuses.ContainsKey(model.playerId));
            if (friendship == null)
            {
                friendship = new FriendData { chatRoomId = Guid.NewGuid().ToString() };
                friendship.statuses[c.playerId] = new FriendStatus();
                friendship.statuses[model.playerId] = new FriendStatus { friendStatus = PlayerFriendStatus.PENDING };
                friendships.Add(friendship);
            }
            friendship.statuses[c.playerId].friendStatus = model.status;
            var statuses = friendship.statuses.Values.Select(q => q.friendStatus).ToList();
            friendship.friendShipStatus = statuses.Contains(PlayerFriendStatus.BLOCKED) ? PlayerFriendshipStatus.BLOCKED
                : statuses.Contains(PlayerFriendStatus.MUTED) ? PlayerFriendshipStatus.MUTED
                : statuses.All(q => q == PlayerFriendStatus.ADDED) ? PlayerFriendshipStatus.ADDED
                : PlayerFriendshipStatus.PENDING;
            if (model.status == PlayerFriendStatus.NONE)
            {
                friendships.Remove(friendship);
            }
            foreach (var other in connections.Where(q => q.playerId == c.playerId || q.playerId == model.playerId))
            {
                SendFriends(other);
            }
        }

        private void SendFriends(Connection c)
        {
            var friends = friendships.Where(q => q.statuses.ContainsKey(c.playerId)).ToList();
            foreach (var status in friends.SelectMany(q => q.statuses))
            {
                PlayerData account;
                status.Value.displayName = accounts.TryGetValue(status.Key, out account) && account.displayName != null ? account.displayName : status.Key;
                status.Value.onlineStatus = connections.Any(q => q.playerId == status.Key) ? PlayerOnlineStatus.IN_LOBBY : PlayerOnlineStatus.OFFLINE;
            }
            Reply(c, MsgType.GetFriendsList, friends);
        }

        public List<LeaderboardScore> Ranked(string leaderboardId)
        {
            Dictionary<string, LeaderboardScore> board;
            if (leaderboardId == null || !leaderboards.TryGetValue(leaderboardId, out board))
            {
                return new List<LeaderboardScore>();
            }
            var ranked = board.Values.OrderByDescending(q => q.score).ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].position = i;
            }
            return ranked;
        }
    }
}
