/*
 * Runs a chat menu with a global room, an optional group room and one toggle per friend's
 * one-to-one room, and shows the messages of whichever room is selected. Toggles map to room ids
 * through chatRooms, friend entries map to their toggles through playerChatRooms, and the drawn
 * message items are kept in chatMessages by message id. Game events, subscribed in OnEnable and
 * dropped in OnDisable, feed room updates, new messages, friend list changes and group changes
 * into GenerateFriends, RefreshChatRoom and RefreshChatRoomColors. Those methods rebuild the
 * sidebar, the message view and the toggle colors from Game's cached state. Toggle selection and
 * scroll resets are queued through ThreadedDelegate.ExecuteNextFrame, and the popup buttons act on
 * currentPopupPlayer, which is set when the popup opens.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine.EventSystems;
using System.Linq;

public class Menu_Chat : Menu
{
    /// <summary>
    /// Sentinel stored in currentPopupPlayer when the popup is opened from the group chat.
    /// ShowPlayerPopupInternal and InviteToTeam compare against it to switch into leave-group mode.
    /// </summary>
    private const string GROUP_CHAT_POPUP = "GROUP";
    public GameObject friendTemplate;
    public ChatMessageItem chatMessageTemplate;

    public Toggle globalChat;
    public Text globalChatCount;

    public Toggle groupChat;
    public Text groupChatPlayers;

    public Text chatHeaderText;

    public InputField chatInput;
    public ToggleGroup chatRoomToggleGroup;

    public ScrollRect chatScroll;

    public GameObject playerActionPopup;

    public GameObject acceptRejectOverlay;
    public Text acceptRejectUserText;
    public Text acceptRejectSubText;
    public Button acceptButton;
    public Button rejectButton;

    public Button inviteToTeamButton;
    public Button addRemoveButton;
    public Button blockButton;

    public Color playerOnlineColor;
    public Color playerOnlineSelectedColor;

    public Color playerOfflineColor;
    public Color playerOfflineSelectedColor;

    /// <summary>
    /// Id of the room whose messages are shown. Sending, refreshing and the selected-color choice
    /// all key off it.
    /// </summary>
    private string currentChatRoom = ChatRoom.globalChatRoom;
    /// <summary>
    /// Toggle to room id. ChatRoomSelected indexes this with the active toggle, so every selectable
    /// toggle needs an entry or the lookup throws. Destroyed toggles compare equal to null, so
    /// methods purge those keys before iterating.
    /// </summary>
    private Dictionary<Toggle, string> chatRooms = new Dictionary<Toggle, string>();
    /// <summary>
    /// Friend entry to its sidebar toggle. It is used to find the friend behind a toggle, or behind
    /// the current one-to-one room id.
    /// </summary>
    private Dictionary<FriendData, Toggle> playerChatRooms = new Dictionary<FriendData, Toggle>();
    /// <summary>
    /// Message items currently drawn, keyed by message id so each message is instantiated at most
    /// once.
    /// </summary>
    private Dictionary<Guid, ChatMessageItem> chatMessages = new Dictionary<Guid, ChatMessageItem>();

    /// <summary>
    /// Identifier of the player whose action popup is open, or GROUP_CHAT_POPUP. The popup button
    /// handlers read it.
    /// </summary>
    private string currentPopupPlayer;

    protected override void Awake()
    {
        base.Awake();
        currentChatRoom = ChatRoom.globalChatRoom;
        // The global toggle is registered first and switched on, so the toggle group has an active
        // toggle when the queued ChatRoomSelected runs.
        chatRooms.Add(globalChat, currentChatRoom);
        globalChat.isOn = true;

        this.GenerateFriends();
        playerActionPopup.SetActive(false);

        // The group toggle stays hidden until OnChatRoomUpdated or OnGroupUpdated shows it.
        groupChat.gameObject.SetActive(false);
        // Selection is queued rather than run now, letting the toggle group report the global
        // toggle as active. OnJoinedRoom gets null because it ignores its message.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            ChatRoomSelected(true);
            OnJoinedRoom(null);
        });
        
        // When the player is already in a queue group on open, its room is requested and the
        // member list filled. OnGroupUpdated needs Game.queueGroup to be set.
        if (Game.queueGroup != null)
        {
            NetService.Instance.GetChatRoom(Game.queueGroup.id.ToString());
            OnGroupUpdated(null);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Each subscription passes this as owner, so the single UnsubscribeAll in OnDisable
        // removes them all. They are added again on every enable.
        Game.Subscribe(GameEvent.ChatRoomUpdated, OnChatRoomUpdated, this);
        Game.Subscribe(GameEvent.ChatMessageReceived, OnChatMessageReceived, this);

        Game.Subscribe(GameEvent.JoinedRoom, OnJoinedRoom, this);
        Game.Subscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated, this);
        Game.Subscribe(GameEvent.GroupInviteReceived, OnGroupInviteReceived, this);
        Game.Subscribe(GameEvent.GroupUpdated, OnGroupUpdated, this);
        Game.Subscribe(GameEvent.LeaveGroup, OnLeaveGroup, this);

        // Redraws at once from whatever room data is cached, then asks for a fresh friends list.
        this.RefreshChatRoom();
        NetService.Instance.GetFriendsList();
    }

    protected override void OnDisable()
    {
        Game.UnsubscribeAll(this);
        base.OnDisable();
    }
    /// <summary>
    /// Reconciles the friend toggles with Game.playerData.friendsList. It adds toggles for new
    /// unblocked friends, destroys toggles of friends now muted or blocked, and refreshes the shown
    /// room when its friend changed. It then sets the blocked state on drawn messages and recolors
    /// the toggles.
    /// </summary>
    private void GenerateFriends()
    {
        chatRooms.RemoveAll(q => q.Key == null);

        string localPlayer = Game.playerData.playerIdentifier;
        List<FriendData> friends = Game.playerData.friendsList;

        for (int i = 0; i < friends.Count; i++)
        {
            FriendData item = friends[i];
            // Friends without a room id get no toggle at all.
            if (item.chatRoomId == null)
            {
                continue;
            }

            // Both MUTED and BLOCKED hide the friend's toggle here. Only BLOCKED marks their
            // messages in the second pass below.
            bool isBlocked = item.friendShipStatus == PlayerFriendshipStatus.MUTED || item.friendShipStatus == PlayerFriendshipStatus.BLOCKED;

            if (playerChatRooms.ContainsKey(item))
            {
                if (isBlocked)
                {
                    // If the removed room is the one on screen, the view falls back to global.
                    // Selection is queued so the toggle group has switched before ChatRoomSelected
                    // reads it.
                    if (currentChatRoom == item.chatRoomId)
                    {
                        currentChatRoom = ChatRoom.globalChatRoom;
                        globalChat.isOn = true;
                        ThreadedDelegate.ExecuteNextFrame(() =>
                        {
                            ChatRoomSelected(true);
                        });
                    }
                    Destroy(playerChatRooms[item].gameObject);
                    playerChatRooms.Remove(item);
                }
                else
                {
                    // Removing and re-adding keeps the toggle but stores this list's FriendData
                    // instance as the key. Later reads of the key, such as statuses and
                    // friendShipStatus, then see current data.
                    var toggle = playerChatRooms[item];
                    playerChatRooms.Remove(item);
                    playerChatRooms.Add(item, toggle);
                    if (item.chatRoomId == currentChatRoom)
                    {
                        this.RefreshChatRoom();
                    }
                }
            }
            else
            {
                if (isBlocked)
                {
                    continue;
                }
                GameObject newChatRoom = this.AddChild(friendTemplate);
                Toggle newToggle = newChatRoom.GetComponentInChildren<Toggle>();

                string displayName = string.Empty;
                // The name comes from the status entry that is not the local player. With several
                // such entries the last one wins; with none, the name stays empty.
                foreach (var kv in item.statuses)
                {
                    if (kv.Key == localPlayer)
                        continue;

                    displayName = kv.Value.displayName;
                }

                newChatRoom.GetComponentInChildren<Text>().text = "\t" + displayName;
                playerChatRooms.Add(item, newToggle);
                chatRooms.Add(newToggle, item.chatRoomId);
                if (currentChatRoom == item.chatRoomId)
                {
                    this.RefreshChatRoom();
                }
                // The room is requested only when Game.chatRooms lacks it. When it arrives,
                // OnChatRoomUpdated recolors the toggle and refreshes the view if it is the shown
                // room.
                if (!Game.chatRooms.ContainsKey(item.chatRoomId))
                {
                    NetService.Instance.GetChatRoom(item.chatRoomId);
                }
            }
        }
        
        // Second pass: every drawn message whose sender is a non-local participant of a friend
        // entry is set blocked or unblocked by that entry's BLOCKED status.
        for (int i = 0; i < friends.Count; i++)
        {
            bool blocked = friends[i].friendShipStatus == PlayerFriendshipStatus.BLOCKED;
            foreach (var kv in friends[i].statuses)
            {
                if (kv.Key == localPlayer)
                    continue;

                foreach (var cm in chatMessages)
                {
                    if (cm.Value.message.senderId == kv.Key)
                    {
                        cm.Value.SetBlocked(blocked);
                    }
                }
            }
        }
        // The template is kept inactive so it never shows as an entry of its own.
        friendTemplate.gameObject.SetActive(false);
        this.RefreshChatRoomColors();
    }

    private void OnPlayerDataUpdated(GameMessage msg)
    {
        this.GenerateFriends();
    }

    private void OnLeaveGroup(GameMessage msg)
    {
        groupChat.gameObject.SetActive(false);
    }

    /// <summary>
    /// When in a network room, the group toggle is pointed at the mission's room id and that room
    /// is requested. AddOrUpdate is used because the toggle may already map to a queue group room.
    /// </summary>
    private void OnJoinedRoom(GameMessage msg)
    {
        if (NetService.inRoom)
        {
            chatRooms.AddOrUpdate(groupChat, NetService.room.missionId.ToString());                
            NetService.Instance.GetChatRoom(NetService.room.missionId.ToString());
        }
    }

    private void OnLeftRoom(GameMessage msg)
    {
        chatRooms.Remove(groupChat);
        groupChat.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles a fetched or changed room: it updates the online count, maps the queue group's room
    /// to the group toggle, recolors, and rebuilds the view only when the room is the one shown.
    /// </summary>
    private void OnChatRoomUpdated(GameMessage msg)
    {
        var chatRoom = msg.Get<ChatRoom>(-1);

        if (chatRoom.id == ChatRoom.globalChatRoom)
        {
            // For example, a userCount of 42 gives "\t42 Online".
            globalChatCount.text = string.Format("\t{0} Online", chatRoom.userCount);
        }

        if (chatRoom.type == ChatRoomType.GROUP)
        {
            // Only the group room whose id matches the current queue group is attached to the
            // group toggle. Remove then Add re-points an existing entry.
            if (Game.queueGroup != null && Game.queueGroup.id.ToString() == chatRoom.id)
            {
                chatRooms.Remove(groupChat);
                chatRooms.Add(groupChat, chatRoom.id);

                // When the local player is not yet a member, which is a pending invite, the group
                // room is made current. The check below then reaches RefreshChatRoom, which shows
                // the accept/reject overlay.
                if (Game.queueGroup != null && !Game.queueGroup.memberPlayerIds.Contains(Game.playerData.playerIdentifier))
                {
                    currentChatRoom = chatRoom.id;
                    groupChat.isOn = true;
                }
                groupChat.gameObject.SetActive(true);
            }
        }

        this.RefreshChatRoomColors();
        // Updates for other rooms stop here, after recoloring.
        if (currentChatRoom != chatRoom.id)
        {
            return;
        }

        this.RefreshChatRoom();
    }

    /// <summary>
    /// A message for another room turns on the NewMessageAlert of each toggle mapped to that room;
    /// ChatRoomSelected turns it off again. A message for the shown room is drawn at once.
    /// </summary>
    private void OnChatMessageReceived(GameMessage msg)
    {
        var chatMessage = msg.Get<ChatMessage>(-1);
        if (currentChatRoom != chatMessage.chatRoomId)
        {
            foreach (var kvp in chatRooms)
            {
                if (kvp.Value != chatMessage.chatRoomId)
                    continue;

                kvp.Key.gameObject.Search<RectTransform>("NewMessageAlert").gameObject.SetActive(true);
            }
            return;
        }
        AddMessageToRoom(chatMessage);
    }

    private void OnGroupInviteReceived(GameMessage msg)
    {
        this.OnGroupUpdated(null);
    }

    /// <summary>
    /// Shows the group toggle and lists the members one per line. For names A and B, the loop
    /// builds "\tA\n\tB\n", and the trim leaves "\tA\n\tB". It dereferences Game.queueGroup, so
    /// that must be set.
    /// </summary>
    private void OnGroupUpdated(GameMessage msg)
    {
        groupChat.gameObject.SetActive(true);
        string playerDisplayNames = string.Empty;
        for (int i = 0; i < Game.queueGroup.memberDisplayNames.Count; i++)
        {
            playerDisplayNames += string.Format("\t{0}\n", Game.queueGroup.memberDisplayNames[i]);
        }

        playerDisplayNames = playerDisplayNames.TrimEnd('\n');

        groupChatPlayers.text = playerDisplayNames;
        NetService.Instance.GetChatRoom(Game.queueGroup.id.ToString());
        this.RefreshChatRoomColors();
    }

    /// <summary>
    /// Rebuilds the message view from the cached copy of the current room. It returns without
    /// change when the room is not cached yet. It recycles items no longer in the room, adds
    /// missing ones, orders them, scrolls to the bottom, then sets the header, overlay and input by
    /// room type.
    /// </summary>
    private void RefreshChatRoom()
    {
        chatRooms.RemoveAll(q => q.Key == null);

        ChatRoom chatRoom = null;
        if (!Game.chatRooms.TryGetValue(currentChatRoom, out chatRoom))
        {
            return;
        }

        PooledList<Guid> usedMessages = new PooledList<Guid>();
        for (int i = 0; i < chatRoom.messages.Count; i++)
        {
            usedMessages.Add(chatRoom.messages[i].messageId);
        }

        // Items are recycled in this loop and removed from the map in a separate RemoveAll,
        // because removing while enumerating a Dictionary throws.
        foreach (var kvp in chatMessages)
        {
            if (usedMessages.Contains(kvp.Key))
                continue;

            Recycler.Recycle(kvp.Value.gameObject);
        }
        chatMessages.RemoveAll(q => !usedMessages.Contains(q.Key));

        // The template is deactivated so it does not sit among the drawn messages.
        chatMessageTemplate.gameObject.SetActive(false);
        for (int i = 0; i < chatRoom.messages.Count; i++)
        {
            if (!chatMessages.ContainsKey(chatRoom.messages[i].messageId))
            {
                AddMessageToRoom(chatRoom.messages[i]);
            }
            // This sibling order follows the cache. The SortChatMesssages call after the loop
            // reorders by send time and so decides the final order.
            chatMessages[chatRoom.messages[i].messageId].transform.SetAsLastSibling();
        }
        SortChatMesssages();

        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            chatScroll.verticalNormalizedPosition = 0.0f;
        });

        bool showChatInput = true;
        if (chatRoom.type == ChatRoomType.PLAYER_1_TO_1)
        {
            // The overlay logic applies only when the room belongs to a friend toggle. The
            // friend's status is taken from the first participant that is not the local player.
            if (playerChatRooms.Any(q => q.Key.chatRoomId == currentChatRoom))
            {
                FriendData friendData = playerChatRooms.First(q => q.Key.chatRoomId == currentChatRoom).Key;
                FriendStatus friendStatus = friendData.statuses.First(q => q.Key != Game.playerData.playerIdentifier).Value;
                // On a pending friendship, the local player's own status tells the two cases
                // apart. ADDED means the request was sent, so a notice shows without buttons.
                // PENDING means the other side asked, so their name shows with accept and reject.
                // Both cases hide the messages and the input.
                if (friendData.friendShipStatus == PlayerFriendshipStatus.PENDING)
                {
                    acceptRejectOverlay.gameObject.SetActive(true);
                    foreach (var kv in friendData.statuses)
                    {
                        if (kv.Key == Game.playerData.playerIdentifier)
                        {
                            if (kv.Value.friendStatus == PlayerFriendStatus.ADDED)
                            {
                                acceptRejectUserText.text = Localization.MENU_CHAT_REQUEST_SENT_TITLE;
                                acceptRejectSubText.text = String.Format(Localization.MENU_CHAT_REQUEST_SENT_DESC, friendStatus.displayName);
                                acceptButton.gameObject.SetActive(false);
                                rejectButton.gameObject.SetActive(false);

                                this.HideChatMessages();
                            }
                            else if (kv.Value.friendStatus == PlayerFriendStatus.PENDING)
                            {
                                acceptRejectUserText.text = friendStatus.displayName;
                                acceptRejectSubText.text = Localization.MENU_CHAT_FRIEND_REQUESTED_SUBTEXT;
                                acceptButton.gameObject.SetActive(true);
                                rejectButton.gameObject.SetActive(true);

                                this.HideChatMessages();
                            }
                        }
                    }
                    showChatInput = false;
                }
                else
                {
                    acceptRejectOverlay.gameObject.SetActive(false);
                }

                chatHeaderText.text = friendStatus.displayName;
            }
        }
        else if (chatRoom.type == ChatRoomType.GROUP)
        {
            // Group rooms show normally when there is no queue group or the local player is a
            // member. Otherwise an invite overlay shows the first member's display name and hides
            // messages and input.
            if (Game.queueGroup == null || Game.queueGroup.memberPlayerIds.Contains(Game.playerData.playerIdentifier))
            {
                acceptRejectOverlay.gameObject.SetActive(false);
            }
            else
            {
                acceptRejectUserText.text = Game.queueGroup.memberDisplayNames[0];
                acceptRejectSubText.text = Localization.MENU_CHAT_GROUP_INVITE_SUBTEXT;
                acceptButton.gameObject.SetActive(true);
                rejectButton.gameObject.SetActive(true);
                acceptRejectOverlay.gameObject.SetActive(true);

                showChatInput = false;
                this.HideChatMessages();
            }

            chatHeaderText.text = Localization.MENU_CHAT_ROOM_GROUP;
        }
        else
        {
            chatHeaderText.text = Localization.MENU_CHAT_ROOM_GLOBAL;
            acceptRejectOverlay.gameObject.SetActive(false);
        }

        chatInput.gameObject.SetActive(showChatInput);

        this.RefreshChatRoomColors();
    }

    /// <summary>
    /// Adds one message item unless its id is already drawn. The bottom check happens before
    /// adding, since the new item changes the content height; normalized position 0 is the bottom.
    /// At 0.03, the view stays pinned to the bottom after the add. At 0.5, the scroll is left where
    /// the reader put it.
    /// </summary>
    private void AddMessageToRoom(ChatMessage msg)
    {
        bool wasAtBottom = chatScroll.verticalNormalizedPosition < 0.05f;

        if (chatMessages.ContainsKey(msg.messageId))
        {
            return;
        }

        GameObject chatMsg = Recycler.Instantiate(chatMessageTemplate.gameObject);
        chatMsg.SetActive(true);
        chatMsg.transform.CopyFrom(chatMessageTemplate.transform, true);
        var chatMessage = chatMsg.GetComponent<ChatMessageItem>();
        chatMessage.SetInfo(msg);
        chatMessages.Add(msg.messageId, chatMessage);
        this.SortChatMesssages();

        if (wasAtBottom)
        {
            ThreadedDelegate.ExecuteNextFrame(() =>
            {
                chatScroll.verticalNormalizedPosition = 0.0f;
            });
        }
    }

    /// <summary>
    /// Orders the drawn items by sendTime and shows the sender name only where the sender differs
    /// from the previous message. For senders A, A, B, A, names show on the first, third and fourth
    /// items.
    /// </summary>
    private void SortChatMesssages()
    {
        var x = chatMessages.OrderBy(q => q.Value.message.sendTime).ToList();

        string previousMessageSender = string.Empty;
        for (int i = 0; i < x.Count; i++)
        {
            x[i].Value.transform.SetAsLastSibling();
            if (x[i].Value.message.senderId != previousMessageSender)
            {
                x[i].Value.ShowName(true);
                previousMessageSender = x[i].Value.message.senderId;
            }
            else
            {
                x[i].Value.ShowName(false);
            }
        }
    }

    /// <summary>
    /// Tints each toggle's child graphics. Global and group rooms get the selected color when
    /// current and white otherwise. One-to-one rooms use the online or offline pair by the friend's
    /// online status, and any other status leaves white. Rooms not yet in Game.chatRooms are
    /// skipped.
    /// </summary>
    private void RefreshChatRoomColors()
    {
        chatRooms.RemoveAll(q => q.Key == null);

        foreach (var kv in chatRooms)
        {
            ChatRoom chatRoom;
            if (!Game.chatRooms.TryGetValue(kv.Value, out chatRoom))
            {
                continue;
            }

            bool isSelected = currentChatRoom == chatRoom.id;

            Color textColor = Color.white;

            switch (chatRoom.type)
            {
                case ChatRoomType.GLOBAL:
                case ChatRoomType.GROUP:
                    if (isSelected)
                    {
                        textColor = playerOnlineSelectedColor;
                    }
                    else
                    {
                        textColor = Color.white;
                    }
                    break;
                case ChatRoomType.PLAYER_1_TO_1:
                    FriendData friendData = null;
                    foreach (var kvp in playerChatRooms)
                    {
                        if (kvp.Value == kv.Key)
                        {
                            friendData = kvp.Key;
                            break;
                        }
                    }
                    // A one-to-one toggle with no friend entry keeps white.
                    if (friendData == null) break;

                    string otherPlayer = friendData.statuses.FirstOrDefault(q => q.Key != Game.playerData.playerIdentifier).Key;
                    switch (friendData.statuses[otherPlayer].onlineStatus)
                    {
                        case PlayerOnlineStatus.IN_LOBBY:
                        case PlayerOnlineStatus.IN_MATCHMAKING:
                        case PlayerOnlineStatus.IN_MISSION:
                        case PlayerOnlineStatus.IN_SINGLE_PLAYER_MISSION:
                            if (isSelected)
                            {
                                textColor = playerOnlineSelectedColor;
                            }
                            else
                            {
                                textColor = playerOnlineColor;
                            }
                            break;
                        case PlayerOnlineStatus.OFFLINE:
                            if (isSelected)
                            {
                                textColor = playerOfflineSelectedColor;
                            }
                            else
                            {
                                textColor = playerOfflineColor;
                            }
                            break;
                    }

                    break;
            }

            if (kv.Key == null)
                continue;

            var setTextColor = kv.Key.GetComponentsInChildren<Graphic>(true);

            for (int i = 0; i < setTextColor.Length; i++)
            {
                // The toggle's own graphic and its NewMessageAlert keep their colors; only the
                // other children are tinted.
                if (setTextColor[i].gameObject == kv.Key.gameObject || setTextColor[i].gameObject.name == "NewMessageAlert")
                    continue;

                setTextColor[i].color = textColor;
            }
        }
    }

    /// <summary>
    /// Opens the action popup beside the currently selected UI object, facing toward screen center.
    /// A button at x 1500 on a 1920-wide screen gives 0.78, above 0.5, so the popup anchors
    /// MiddleRight. It reads EventSystem.current.currentSelectedGameObject, so it expects to run
    /// from a click.
    /// </summary>
    private void ShowPlayerPopupInternal(string playerIdentifier)
    {
        currentPopupPlayer = playerIdentifier;

        var buttonTransform = EventSystem.current.currentSelectedGameObject.transform.ToRect();

        var anchor = TextAnchor.MiddleLeft;

        var screenPos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, buttonTransform.position);
        float screenPortion = screenPos.x / Screen.width;

        if (screenPortion > 0.5f)
        {
            anchor = TextAnchor.MiddleRight;
        }

        playerActionPopup.transform.ToRect().ShowAsTooltip(EventSystem.current.currentSelectedGameObject.transform.ToRect(), anchor);

        bool showAddRemove = true;
        bool showBlock = true;
        bool showInvite = false;


        string addRemoveText = Localization.MENU_PLAYER_OPTION_ADD;
        string blockText = Localization.MENU_PLAYER_OPTION_BLOCK;
        string inviteText = Localization.MENU_PLAYER_OPTION_INVITE;

        // For the group sentinel, only the invite button shows, relabeled as leave.
        if (currentPopupPlayer == GROUP_CHAT_POPUP)
        {
            showAddRemove = false;
            showBlock = false;
            showInvite = true;

            inviteText = Localization.MENU_PLAYER_OPTION_LEAVE;
        }
        else
        {
            // The first friend entry containing the player decides. A player found in no entry
            // gets Add and Block and no invite.
            foreach (var fd in Game.playerData.friendsList)
            {
                if (fd.statuses.ContainsKey(currentPopupPlayer))
                {
                    // PENDING hides add/remove. ADDED offers Remove and invite. BLOCKED offers
                    // Unblock without add/remove. MUTED offers Add.
                    switch (fd.friendShipStatus)
                    {
                        case PlayerFriendshipStatus.PENDING:
                            showAddRemove = false;
                            showBlock = true;
                            break;
                        case PlayerFriendshipStatus.ADDED:
                            addRemoveText = Localization.MENU_PLAYER_OPTION_REMOVE;
                            showInvite = true;
                            showAddRemove = true;
                            break;
                        case PlayerFriendshipStatus.BLOCKED:
                            showBlock = true;
                            showAddRemove = false;
                            blockText = Localization.MENU_PLAYER_OPTION_UNBLOCK;
                            break;
                        case PlayerFriendshipStatus.MUTED:
                            addRemoveText = Localization.MENU_PLAYER_OPTION_ADD;
                            showAddRemove = true;
                            break;
                    }

                    // An offline player is never offered an invite, whatever the friendship state.
                    switch (fd.statuses[currentPopupPlayer].onlineStatus)
                    {
                        case PlayerOnlineStatus.OFFLINE:
                            showInvite = false;
                            break;
                    }

                    break;
                }
            }
        }

        addRemoveButton.gameObject.SetActive(showAddRemove);
        addRemoveButton.SetText(addRemoveText);

        inviteToTeamButton.gameObject.SetActive(showInvite);
        inviteToTeamButton.SetText(inviteText);

        blockButton.gameObject.SetActive(showBlock);
        blockButton.SetText(blockText);

        // Deactivating and then activating re-runs the popup's enable handling even when it is
        // already open.
        playerActionPopup.SetActive(false);
        playerActionPopup.SetActive(true);
    }

    /// <summary>
    /// Recycles every drawn message and empties the map. The next RefreshChatRoom re-adds them from
    /// the cache once the overlay no longer applies.
    /// </summary>
    private void HideChatMessages()
    {
        foreach (var cm in chatMessages)
        {
            Recycler.Recycle(cm.Value.gameObject, true);
        }
        chatMessages.Clear();
    }

    /// <summary>
    /// Toggle callback. Off events are ignored, so switching between two toggles acts only once.
    /// The first active toggle in the group must have an entry in chatRooms.
    /// </summary>
    public void ChatRoomSelected(bool toggle)
    {
        if (!toggle)
            return;

        var toggles = chatRoomToggleGroup.ActiveToggles();
        Toggle active = null;
        foreach (var t in toggles)
        {
            active = t;
            break;
        }

        if (active == null)
            return;

        currentChatRoom = chatRooms[active];
        // A fresh copy is requested while the cached one is drawn right away. Opening the room
        // clears its new-message alert.
        NetService.Instance.GetChatRoom(chatRooms[active]);
        this.RefreshChatRoom();
        active.gameObject.Search<RectTransform>("NewMessageAlert").gameObject.SetActive(false);
    }

    public void SendChat()
    {
        this.SendChat(chatInput.text);
    }

    /// <summary>
    /// The input field is cleared even when nothing is sent. Whitespace-only text is dropped, and "
    /// hi " is sent as "hi".
    /// </summary>
    public void SendChat(string input)
    {
        chatInput.text = string.Empty;

        input = input.Trim();
        if (string.IsNullOrEmpty(input))
        {
            return;
        }
        NetService.Instance.SendChatMessage(currentChatRoom, input);
    }

    /// <summary>
    /// Leaves the group for the sentinel, and otherwise invites the popup player. The refresh uses
    /// the cache as it stands and does not wait for the request.
    /// </summary>
    public void InviteToTeam()
    {
        if (currentPopupPlayer == GROUP_CHAT_POPUP)
        {
            NetService.Instance.LeaveGroup();
        }
        else
        {
            NetService.Instance.SendGroupInvite(currentPopupPlayer);
        }

        this.RefreshChatRoom();
    }

    /// <summary>
    /// Toggles friendship. If any entry with this player is ADDED, the new status is NONE;
    /// otherwise it is ADDED.
    /// </summary>
    public void AddRemoveFriend()
    {
        var friendStatus = PlayerFriendStatus.ADDED;
        for (int i = 0; i < Game.playerData.friendsList.Count; i++)
        {
            if (Game.playerData.friendsList[i].statuses.ContainsKey(currentPopupPlayer) 
                && Game.playerData.friendsList[i].friendShipStatus == PlayerFriendshipStatus.ADDED
                )
            {
                friendStatus = PlayerFriendStatus.NONE;
            }
        }

        NetService.Instance.SetFriendStatus(currentPopupPlayer, friendStatus);
        this.RefreshChatRoom();
    }

    /// <summary>
    /// Toggles the block. If any entry with this player is BLOCKED, the new status is NONE;
    /// otherwise it is BLOCKED.
    /// </summary>
    public void MutePlayer()
    {
        var friendStatus = PlayerFriendStatus.BLOCKED;
        for (int i = 0; i < Game.playerData.friendsList.Count; i++)
        {
            if (Game.playerData.friendsList[i].statuses.ContainsKey(currentPopupPlayer) 
                && Game.playerData.friendsList[i].friendShipStatus == PlayerFriendshipStatus.BLOCKED
                )
            {
                friendStatus = PlayerFriendStatus.NONE;
            }
        }

        NetService.Instance.SetFriendStatus(currentPopupPlayer, friendStatus);
        this.RefreshChatRoom();
    }

    public void ShowPlayerPopupChat(ChatMessageItem item)
    {
        this.ShowPlayerPopupInternal(item.message.senderId);
    }

    /// <summary>
    /// Opens the popup for the first non-local participant of the friend behind the toggle. It does
    /// nothing for toggles without a friend entry.
    /// </summary>
    public void ShowPlayerPopupToggle(Toggle toggle)
    {
        foreach (var kvp in playerChatRooms)
        {
            if (kvp.Value == toggle)
            {
                foreach (var cm in kvp.Key.statuses)
                {
                    if (cm.Key != Game.playerData.playerIdentifier)
                    {
                        this.ShowPlayerPopupInternal(cm.Key);
                        return;
                    }
                }
            }
        }
    }

    public void ShowLeaveTeamPopup()
    {
        this.ShowPlayerPopupInternal(Menu_Chat.GROUP_CHAT_POPUP);
    }

    /// <summary>
    /// Uses the Game.chatRooms indexer, so the current room must be cached. For a one-to-one room
    /// it sets every other participant to ADDED. For a group room it accepts the current queue
    /// group's invite.
    /// </summary>
    public void AcceptRequest()
    {
        ChatRoom currentRoom = Game.chatRooms[currentChatRoom];
        if (currentRoom.type == ChatRoomType.PLAYER_1_TO_1)
        {
            foreach (var c in playerChatRooms)
            {
                if (c.Key.chatRoomId == currentChatRoom)
                {
                    foreach (var kv in c.Key.statuses)
                    {
                        if (kv.Key != Game.playerData.playerIdentifier)
                        {
                            NetService.Instance.SetFriendStatus(kv.Key, PlayerFriendStatus.ADDED);
                        }
                    }
                    return;
                }
            }
        }
        else if (currentRoom.type == ChatRoomType.GROUP)
        {
            NetService.Instance.AcceptGroupInvite(Game.queueGroup.id);            
        }
    }

    /// <summary>
    /// For a one-to-one room it sets the other participants to MUTED, which GenerateFriends treats
    /// as blocked and removes the toggle on the next PlayerDataUpdated. For a group room it leaves,
    /// falling back to global if the group room is shown.
    /// </summary>
    public void RejectRequest()
    {
        ChatRoom currentRoom = Game.chatRooms[currentChatRoom];
        if (currentRoom.type == ChatRoomType.PLAYER_1_TO_1)
        {
            foreach (var c in playerChatRooms)
            {
                if (c.Key.chatRoomId == currentChatRoom)
                {
                    foreach (var kv in c.Key.statuses)
                    {
                        if (kv.Key != Game.playerData.playerIdentifier)
                        {
                            NetService.Instance.SetFriendStatus(kv.Key, PlayerFriendStatus.MUTED);
                        }
                    }
                    return;
                }
            }
        }
        else if (currentRoom.type == ChatRoomType.GROUP)
        {
            if (Game.queueGroup != null)
            {
                if (currentChatRoom == Game.queueGroup.id.ToString())
                {
                    currentChatRoom = ChatRoom.globalChatRoom;
                    globalChat.isOn = true;
                    ThreadedDelegate.ExecuteNextFrame(() =>
                    {
                        ChatRoomSelected(true);
                    });
                }
            }
            // Other LeaveGroup listeners hear this, while the group toggle is also hidden here
            // directly.
            Game.BroadcastMessage(GameEvent.LeaveGroup);
            groupChat.gameObject.SetActive(false);
        }
    }
}
