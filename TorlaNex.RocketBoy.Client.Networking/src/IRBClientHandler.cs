/*
 * Declares the service operations a client-side handler exposes, grouped by area: account, game
 * state and matchmaking, social, shop, leaderboards, code redemption and in-room networking. Each
 * area pairs request methods with On* methods. Every request returns void, so any result has to
 * come back through the On* members.
 */
using System;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;
using ProtoBuf;

namespace TorlaNex.RocketBoy.Client.Networking
{
    public interface IRBClientHandler
    {
        //Requests:
        //General Commands
		void GetUniqueIdentifier(string deviceIdentifier);
        /// <summary>
        /// Three alternative sign-in forms: a device identifier pair, a username and password, or a
        /// numeric link code.
        /// </summary>
        void Authenicate_Device(string uniqueIdentifier, string deviceIdentifier);
        void Authenicate_UsernamePassword(string username, string password);
        void Authenicate_LinkId(int linkCode);
        void AssociateAccountWithId(string newId);
        void RefreshPlayerData();
        void EditPlayerData(PlayerData data);
        void ResetPlayer();

        //Game Commands

        void RefreshGameState();
        void JoinQueue(string[] missions, bool singlePlayer);
        void LeaveQueue();
        void RefreshMetadata();

        //Social Commands

        void GetChatRoom(string id);
        void SendChatMessage(string id, string message);
        void GetFriendsList();
        void SetFriendStatus(string targetPlayer, PlayerFriendStatus status);
        void SendGroupInvite(string targetPlayer);
        void AcceptGroupInvite(Guid groupId);
        void LeaveGroup();

        //Shop Commands

        void ValidateTransaction(ReceiptValidation data);

        //Leaderbaord Commands

        void GetLeaderboardPage(string leaderboardId, int start, int end);
        void AddLeaderboardScore(string leaderboardId, int score);
        void GetLeaderboardPosition(string leaderboardId, string playerId);

        //Item bundle redemption code

        void RedeemCode(string code);

        //Responses:

        //General Commands

        void OnVersionOutOfDate();
        /// <summary>
        /// OnVersionOutOfDate takes no data, while OnUserIsBanned carries a DateTime.
        /// </summary>
        void OnUserIsBanned(DateTime banDate);
        void OnGetUniqueIdentifier(string id);
        void OnAuthenticated(PlayerData data);
        void OnAssociateAccountWithId(GenericMessageParameters data);
        void OnPlayerDataUpdated(PlayerData data);
        
        //Game Commands

        void OnGameStateUpdated(GlobalGameState data);
        /// <summary>
        /// OnFoundRoom has no request of the same name and delivers a NetRoomDataModel.
        /// </summary>
        void OnFoundRoom(NetRoomDataModel roomInfo);
        void OnRefreshMetadata(string json);
        
        //Social Commands

        void OnGetChatRoom(ChatRoom room);
        /// <summary>
        /// OnGetChatMessage takes a single ChatMessage, separate from the ChatRoom delivered by
        /// OnGetChatRoom.
        /// </summary>
        void OnGetChatMessage(ChatMessage message);
        void OnGetFriendsList(List<FriendData> friends);
        void OnJoinQueue(MatchmakingQueueGroup group);
        void OnLeaveQueue();
        /// <summary>
        /// Group invites and group updates both deliver a MatchmakingQueueGroup, the same type
        /// OnJoinQueue receives.
        /// </summary>
        void OnGroupInvite(MatchmakingQueueGroup group);
        void OnGroupUpdate(MatchmakingQueueGroup group);
        void OnLeaveGroup();

        //Shop Commands

        void OnValidateTransaction(ReceiptValidation data);

        //Leaderboard Commands

        void OnGetLeaderboardPage(List<LeaderboardScore> scores);
        void OnGetPlayerLeaderboardPosition(LeaderboardScore score);

        //Item bundle redemption code

        void OnRedeemCode(List<ItemInfo> items);

        //Other messages

        void JoinRoom(Guid roomId);
        void RemovePlayerFromRoom(Guid playerId);
        void LeaveRoom();

        void SetRoomProperty(RoomProperty key, object value);
        void SetPlayerProperty(Guid playerId, PlayerProperty key, object value);
        /// <summary>
        /// Instantiate and OnInstantiate take the same object description, and the callback adds an
        /// ownerId Guid in front.
        /// </summary>
        void Instantiate(int uniqueId, string resource, SerializedVector3 position, SerializedVector3 rotation, SerializedVector3 scale, GenericMessageParameters instantiationData, bool recycleable);
        /// <summary>
        /// RPC and OnRPC take identical parameters: the object's uniqueId, a byte RPCMethod and a
        /// GenericMessageParameters bag.
        /// </summary>
        void RPC(int uniqueId, byte RPCMethod, GenericMessageParameters rpcData);
        void SendEvent(GenericMessageParameters eventData);
        /// <summary>
        /// SendNetViewStateUpdate and OnNetViewStateUpdate mirror each other in the same way,
        /// addressed by objectId and index.
        /// </summary>
        void SendNetViewStateUpdate(int objectId, int index, object state);
        
        void OnPlayerJoinedRoom(NetRoomPlayerData playerData);
        void OnPlayerLeftRoom(Guid playerId);
        void OnRoomPropertySet(RoomProperty key, object value);
        void OnPlayerPropertySet(Guid playerId, PlayerProperty key, object value);
        void OnInstantiate(Guid ownerId, int uniqueId, string resource, SerializedVector3 position, SerializedVector3 rotation, SerializedVector3 scale, GenericMessageParameters instantiationData, bool recycleable);
        void OnRPC(int uniqueId, byte RPCMethod, GenericMessageParameters rpcData);
        void OnEvent(GenericMessageParameters eventData);
        void OnNetViewStateUpdate(int objectId, int index, object state);

        void SetQueueSize(int size);
        void SetQueueTimeout(int timeout);
        /// <summary>
        /// SetMetadata takes the same json string form that OnRefreshMetadata delivers.
        /// </summary>
        void SetMetadata(string json);
    }
}
