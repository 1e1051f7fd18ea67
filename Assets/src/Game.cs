/*
 * Central singleton that boots the client, carries a deferred publish/subscribe message queue,
 * drives the game-flow and network-connection state machines, and owns the player's save data,
 * preferences, in-app purchases and audio mixer. In Awake it sets up messaging, builds the game
 * state machine, subscribes its own handlers at priority -1000, and then enters Booting. Booting
 * starts the coroutine that delivers queued messages and sets up IAP and networking. Update ticks
 * the game state machine and FixedUpdate ticks the network state machine. Handlers change the
 * static playerData and call SaveGame, which writes an encrypted local file and schedules a
 * delayed server upload. Host-side decisions are written into room and player properties, and
 * other clients react to them through the property-changed handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using Newtonsoft.Json;
using TorlaNex.AppUtilities;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Lives on one persistent GameObject reached through Instance; it also implements the Unity IAP
/// store listener callbacks used in the IAP region below.
/// </summary>
public class Game : CachedMonoBehaviour, IStoreListener
{
	/// <summary>
	/// The selected value is cast to int and used as an index into the BuildInfo array loaded in
	/// GameStateEnterBooting, so the order of these members must match the order of entries in that
	/// resource.
	/// </summary>
	public enum BuildInfoType
	{
		localhost,
		studio_jacob,
		dashgalactic_dev,
		dashgalactic_live,
		dashgalactic_qa,
	}

	/// <summary>
	/// Names of parameters exposed on the master audio mixer; gameLPF and OnPreferencesUpdated read
	/// and write them by these exact strings, so renaming one in the mixer asset breaks the lookup
	/// silently.
	/// </summary>
	const string GAME_LPF = "GameLPF";
	const string GAME_MUSIC_VOLUME = "GameMusicVolume";
	const string MENU_MUSIC_VOLUME = "MenuMusicVolume";
	const string GAME_MUSIC = "Game/Music";
	/// <summary>
	/// GameStateUpdateMissionRunning compares gameLPF against this value: at exactly MAX_FREQ it
	/// may start the dying snapshots, and below it the death sound state is torn down.
	/// </summary>
	public const float MAX_FREQ = 22000;
	public const float MIN_VOLUME = -80;
	/// <summary>
	/// Upper bound on messages delivered in one MessageQueueUpdate pass; anything beyond it stays
	/// queued for the next pass instead of stalling the coroutine.
	/// </summary>
	const int maxMessagesPerFrame = 999;
	/// <summary>
	/// Initial capacity for each per-event delegate list and each per-context pooled list created
	/// in Subscribe.
	/// </summary>
	const int defaultCallbackCapacity = 20;
	/// <summary>
	/// PlayerPrefs key under which the hashed device identifier is cached, so
	/// GenerateDeviceUniqueIdentifier only derives it once per install.
	/// </summary>
	const string UNIQUE_STORAGE = "UNIQUE_ID";
	/// <summary>
	/// PlayerPrefs key holding the JSON-serialized GamePreferences, written by OnPreferencesUpdated
	/// and read by the preferences getter.
	/// </summary>
	const string PREF_STORAGE = "DG_PREF_SETTINGS";
	[NonSerialized] DG.Tweening.Tweener lpfTween = null;

	/// <summary>
	/// Backing field for dataModel, filled lazily from Resources on first access.
	/// </summary>
	static GameDataModel mDataModel;
	/// <summary>
	/// Set by OnInitialized; together with mStoreExtensionProvider it decides IAPInitialized, and
	/// both stay null until the store reports success.
	/// </summary>
	static IStoreController mStoreController;
	static IExtensionProvider mStoreExtensionProvider;
	/// <summary>
	/// Single slot for the product being bought; PurchaseItem and ProcessPurchase overwrite it and
	/// CompletePendingTransaction confirms whatever it holds at that moment, so only one purchase
	/// can be tracked at a time.
	/// </summary>
	static Product pendingPurchase;

	/// <summary>
	/// Copied into ReceiptValidation.sandbox for each receipt that ProcessPurchase sends on for
	/// validation.
	/// </summary>
	public bool sandboxPurchases;
	public BuildInfoType buildInfoType = BuildInfoType.dashgalactic_dev;

	/// <summary>
	/// Reads the mixer's current low-pass value. If GetFloat fails, the initial 0 is returned,
	/// which compares as below MAX_FREQ.
	/// </summary>
	public float gameLPF
	{
		get
		{
			float val = 0;
			mixer.GetFloat(GAME_LPF, out val);
			return val;
		}
	}

	/// <summary>
	/// Assigned in AwakeAudio from Awake, before any handler that touches audio can run.
	/// </summary>
	public AudioMixer mixer { get; private set; }
	void AwakeAudio()
	{
		mixer = Resources.Load<AudioMixer>("MasterAudioMix");
	}
	/// <summary>
	/// The snapshot name must exist in the mixer; FindSnapshot gives null otherwise, and calling
	/// TransitionTo on that would throw.
	/// </summary>
	public void TransitionToSnapshot(string snapshot, float duration)
	{
		mixer.FindSnapshot(snapshot).TransitionTo(duration);
	}
	/// <summary>
	/// FindMatchingGroups matches by path and may return several groups; only the first one is
	/// handed back. An empty result yields false with a null group.
	/// </summary>
	public bool TryGetAudioMixerGroup(string name, out AudioMixerGroup group)
	{
		var assets = mixer.FindMatchingGroups(name);
		if (assets.Length > 0)
		{
			group = assets[0];
			return true;
		}
		group = null;
		return false;
	}
	/// <summary>
	/// Lazy iterator: no scene scan happens until enumeration starts. A source is yielded only when
	/// its output group is exactly the matched group, so sources routed to child groups are not
	/// included.
	/// </summary>
	public IEnumerable<AudioSource> GetAllSourcesFromGroup(string subPath)
	{
		AudioMixerGroup group;
		if (TryGetAudioMixerGroup(subPath, out group))
		{
			var sources = GameObject.FindObjectsOfType<AudioSource>();
			for (int i = 0; i < sources.Length; i++)
			{
				if (sources[i].outputAudioMixerGroup == group)
					yield return sources[i];
			}
		}
	}

	/// <summary>
	/// Shared random generator; GameStateEnterLoadingMission replaces it with one seeded from the
	/// room's Seed property so every client in a room draws the same sequence.
	/// </summary>
	public static MersenneTwister random = new MersenneTwister();
	public static readonly DateTime gameEpoch = new DateTime(2016, 1, 1);
	/// <summary>
	/// Chosen once in GameStateEnterBooting by buildInfoType; server addresses, retry limits,
	/// timeouts and countdowns throughout the class read from it.
	/// </summary>
	public static BuildInfo buildInfo { get; private set; }
	/// <summary>
	/// Loads the GameDataModel asset on first use and keeps it in mMataModel's static field; the
	/// Unity bool operator also reloads it if the asset object was destroyed.
	/// </summary>
	public static GameDataModel dataModel
	{
		get
		{
			if (!mDataModel)
				mDataModel = Resources.Load<GameDataModel>("GameDataModel");
			return mDataModel;
		}
	}

	/// <summary>
	/// Assigned in GameStateEnterBooting from GenerateDeviceUniqueIdentifier; it is part of the
	/// local save path and is added to each PlayerData's device list.
	/// </summary>
	public static string deviceIdentifier
	{
		get;
		set;
	}

	public static SpriteMap spriteMap { get; private set; }
	/// <summary>
	/// Uses the server clock from the network client whenever a NetService instance exists,
	/// otherwise the device's UTC clock; login tracking, timed unlocks and level time all go
	/// through it.
	/// </summary>
	public static DateTime utcNow
	{
		get
		{
			if (NetService.Instance != null)
			{
				return NetService.Instance.netClient.serverTime;
			}
			else
			{
				return DateTime.UtcNow;
			}
		}
	}
	/// <summary>
	/// Current matchmaking group, replaced by invite and update messages and cleared by
	/// OnLeaveGroup.
	/// </summary>
	public static MatchmakingQueueGroup queueGroup { get; private set; }
	/// <summary>
	/// Chat rooms keyed by room id; OnChatMessageReceived drops messages for rooms not present
	/// here.
	/// </summary>
	public static Dictionary<string, ChatRoom> chatRooms = new Dictionary<string, ChatRoom>();

	/// <summary>
	/// Every handler is registered with this object as context, so ClearCallbacks can remove them
	/// all at once. Priority -1000 places them ahead of subscribers at the default 0, because
	/// Subscribe keeps each list sorted by ascending priority. HandleAudioListeners is registered
	/// under six events so that the single audio listener is re-homed whenever menus, levels or
	/// unit selection change.
	/// </summary>
	void SetupCallbacks()
	{
		Subscribe(GameEvent.ConnectedToServer, OnConnectedToGameServer, this, -1000);
		Subscribe(GameEvent.Authenticated, OnAuthenticated, this, -1000);
		Subscribe(GameEvent.GamePaused, OnGamePaused, this, -1000);
		Subscribe(GameEvent.GameUnpaused, OnGameUnpaused, this, -1000);
		Subscribe(GameEvent.LevelLoading, OnLevelLoading, this, -1000);
		Subscribe(GameEvent.LevelLoaded, OnLevelLoaded, this, -1000);
		Subscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated, this, -1000);
		Subscribe(GameEvent.FunnelStarted, OnFunnelStarted, this, -1000);
		Subscribe(GameEvent.FunnelCompleted, OnFunnelCompleted, this, -1000);
		Subscribe(GameEvent.PreferencesUpdated, OnPreferencesUpdated, this, -1000);
		Subscribe(GameEvent.ChatRoomUpdated, OnChatRoomUpdated, this, -1000);
		Subscribe(GameEvent.ChatMessageReceived, OnChatMessageReceived, this, -1000);
		Subscribe(GameEvent.GroupInviteReceived, OnGroupInviteReceived, this, -1000);
		Subscribe(GameEvent.GroupUpdated, OnGroupUpdated, this, -1000);
		Subscribe(GameEvent.LeaveGroup, OnLeaveGroup, this, -1000);
		Subscribe(GameEvent.GameUnitHealthChanged, OnUnitHealthChanged, this, -1000);
		Subscribe(GameEvent.GameUnitDied, OnUnitDied, this, -1000);
		Subscribe(GameEvent.GameUnitRevived, OnUnitRevived, this, -1000);
		Subscribe(GameEvent.GameModeEnded, OnGameModeEnded, this, -1000);
		Subscribe(GameEvent.PlayerGameUnitAdded, OnPlayerGameUnitAdded, this, -1000);
		Subscribe(GameEvent.CrateOpened, OnOpenCrate, this, -1000);
		Subscribe(GameEvent.ItemAquired, OnItemAquired, this, -1000);
		Subscribe(GameEvent.ItemEquipped, OnItemEquipped, this, -1000);
		Subscribe(GameEvent.ItemUnequipped, OnItemUnequipped, this, -1000);
		Subscribe(GameEvent.ItemConsumed, OnItemConsumed, this, -1000);
		Subscribe(GameEvent.ItemSold, OnItemSold, this, -1000);
		Subscribe(GameEvent.ItemUpgraded, OnUpgradeItem, this, -1000);
		Subscribe(GameEvent.XPChanged, OnXPChanged, this, -1000);
		Subscribe(GameEvent.AddCurrency, OnAddCurrency, this, -1000);
		Subscribe(GameEvent.CurrencyChanged, OnCurrencyChanged, this, -1000);
		Subscribe(GameEvent.AchievementProgressUpdated, OnAchievementProgressUpdated, this, -1000);
        Subscribe(GameEvent.RedeemItems, OnRedeemItems, this, -1000);
        Subscribe(GameEvent.DailyRewardRedeemed, OnDailyRewardRedeemed, this, -1000);
        Subscribe(GameEvent.SkinUnlocked, OnSkinUnlocked, this, -1000);
        Subscribe(GameEvent.SkinSelected, OnSkinSelected, this, -1000);
        Subscribe(GameEvent.UnitUnlocked, OnUnitUnlocked, this, -1000);
        Subscribe(GameEvent.UnitLeveledUp, OnLevelUpUnit, this, -1000);
        Subscribe(GameEvent.TimeBasedItemUnlocked, OnTimeBasedItemUnlocked, this, -1000);
        Subscribe(GameEvent.UnitPerkUnlocked, OnUnitPerkUnlocked, this, -1000);
        Subscribe(GameEvent.MenuDisplayed, HandleAudioListeners, this, -1000);
        Subscribe(GameEvent.LevelLoaded, HandleAudioListeners, this, -1000);
		Subscribe(GameEvent.LevelInitialized, HandleAudioListeners, this, -1000);
		Subscribe(GameEvent.PlayerGameUnitAdded, HandleAudioListeners, this, -1000);
		Subscribe(GameEvent.GameUnitSelected, HandleAudioListeners, this, -1000);
		Subscribe(GameEvent.GameUnitDeselected, HandleAudioListeners, this, -1000);
	}

	/// <summary>
	/// UnsubscribeAll only marks the context; the delegates are actually removed at the start of
	/// the next MessageQueueUpdate pass.
	/// </summary>
	void ClearCallbacks()
	{
		GLog.Log("Unsubscribing game callbacks");
		UnsubscribeAll(this);
	}

	void OnConnectedToGameServer(GameMessage msg)
	{

	}

	/// <summary>
	/// Handles the daily login streak after authentication. It depends on
	/// GameStateTransitionAuthenticateToMenusLoading having already added the current login to
	/// latestLogins before it broadcast Authenticated.
	/// </summary>
	void OnAuthenticated(GameMessage msg)
	{
		if (playerData == null)
			return;

		// if max rewards reached, reset the login counter
		var maxReward = dataModel.dailyRewards.Keys.Max();
		if (playerData.dailyRewardCounter > maxReward)
		{
			GLog.Log(GLogCategory.Menu, "Resetting daily login counter because max rewards reached");
			playerData.dailyRewardCounter = 0;
		}

		// Midnight of the current day by utcNow, so every login at or after it counts as today.
		var loginCuttoff = (utcNow.Date);
		var loginDuration = TimeSpan.FromDays(-1);

		// A count of exactly 1 means the login just recorded is the first one today; a second
		// login on the same day skips the reward popup.
		var count = playerData.latestLogins.Count(q => q >= loginCuttoff);
		if (count == 1)
		{
			// Counts logins in the half-open window [yesterday 00:00, today 00:00). Example: a
			// first login today with the previous one two days ago gives 0 here and the streak
			// resets.
			var countYesterday = playerData.latestLogins.Count(q => q >= loginCuttoff + loginDuration && q < loginCuttoff);
			if (countYesterday == 0)
			{
				GLog.Log(GLogCategory.Menu, "Resetting daily login counter because of no login yesterday");
				playerData.dailyRewardCounter = 0;
			}

			// Display daily reward
			ThreadedDelegate.ExecuteUpdateLoop(() =>
			{
				if (Menu.Find<Submenu_MainLanding>() == null)
					return true;
				if (inTutorial)
					return true;
				// The 1 second delay lets the landing menu settle before the daily reward menu is
				// shown on top of it.
				ThreadedDelegate.ExecuteDelayed(1f, () =>
				{
					Menu.Display<Menu_DailyReward>();
				});

				return false;
			});
		}
	}

	/// <summary>
	/// Skipped when the app runs in background, which GameStateEnterBooting enables. Otherwise time
	/// is frozen, DOTween is switched to unscaled time so UI tweens keep animating, and a GC pass
	/// and asset unload free memory.
	/// </summary>
	void OnGamePaused(GameMessage msg)
	{
		if (Application.runInBackground)
			return;
		DOTween.defaultTimeScaleIndependent = true;
		Time.timeScale = 0;
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		GLog.Log("Cleanup complete");
	}

	/// <summary>
	/// Reverses OnGamePaused under the same background check, so the two stay paired.
	/// </summary>
	void OnGameUnpaused(GameMessage msg)
	{
		if (Application.runInBackground)
			return;
		DOTween.defaultTimeScaleIndependent = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Tears down the previous level before the next scene arrives: tweens, every registered
	/// GameUnit's GameObject, generated rooms and the pathfinding object.
	/// </summary>
	void OnLevelLoading(GameMessage msg)
	{
		try
		{
			// KillAll(true) completes tweens before killing them. The try keeps an exception from
			// a completion callback from stopping the unit and room cleanup below.
			DOTween.KillAll(true);
		}
		catch (Exception e)
		{
			Console.LogException(e);
		}
		// Destroys through a pooled copy of the unit keys rather than enumerating GameUnit.units
		// itself; the copy must go back to the pool afterwards.
		var gameObjects = GameUnit.units.Keys.ToPooledList();
		foreach (var go in gameObjects)
		{
			Destroy(GameUnit.units[go].mGameObject);
		}
		gameObjects.ReturnToPool();

		var gen = GameObject.FindObjectOfType<ModularWorldGenerator>();
		if (gen)
			gen.DeleteRooms();

		if (AstarPath.active)
			Destroy(AstarPath.active.gameObject);
	}

	/// <summary>
	/// Runs after every scene load, triggered from OnLevelWasLoaded. It unloads sprites and unused
	/// assets and then branches on whether the menu scene or a mission scene is active.
	/// </summary>
	void OnLevelLoaded(GameMessage msg)
	{
		GLog.LogFormat("OnLevelLoaded {0}", msg.Get<string>());
		SpriteMap.UnloadAllSprites(false);

		// The unload is started asynchronously with a raised priority, and a GC pass follows
		// immediately.
		Resources.UnloadUnusedAssets().priority = 100;
		GC.Collect();

        if (SceneManager.GetActiveScene().name != menuScene)
		{
			// This player's IsLoaded flag is what the host counts in GameStateUpdateLoadingMission
			// before it moves to MissionGenerating.
			if (NetService.inRoom)
				NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.IsLoaded, true);

			LevelManager.CreateInstance();
		}
		else
		{
			// In the menu scene a second unload runs 5 seconds later, and it is polled until its
			// operation reports isDone.
			ThreadedDelegate.ExecuteDelayed(5,
				() =>
				{
					var op = Resources.UnloadUnusedAssets();
					ThreadedDelegate.ExecuteUpdateLoop(() =>
					{
						if (op.isDone)
						{
							GLog.Log("Late cleanup complete");
							return false;
						}
						return true;
					});
				});
		}

		GLog.Log("Cleanup complete");
	}

	/// <summary>
	/// Accepts player data from the server. The first copy is always taken; later copies are taken
	/// only when their version is newer than the one held.
	/// </summary>
	void OnPlayerDataUpdated(GameMessage msg)
	{
		GLog.Log("OnPlayerDataUpdated");
		PlayerData value = msg.Get<PlayerData>();

		if (value == null)
		{
			return;
		}

		bool isNewData = false;
		if (playerData == null)
		{
			// The incoming object is stored first so the version check below is skipped for the
			// first copy.
			playerData = value;
			isNewData = true;
		}

		// if not just gathered and versions don't match return;
		if (!isNewData && value.version <= playerData.version)
			return;

		GLog.Log("PlayerData changed");
		// Repairs the incoming object (units, skins, equipment, devices) before it replaces the
		// current playerData.
		VerifySaveGame(value);

		playerData = value;

		// SaveGame increments the version again. Example: held version 12, incoming 12 is ignored;
		// incoming 13 is adopted and becomes 14 after the save.
		SaveGame();
	}

    /// <summary>
    /// Forwards the funnel start to analytics; the event is the second payload value after the
    /// analytics event type.
    /// </summary>
    private void OnFunnelStarted(GameMessage msg) 
    {
	    BroadcastMessage(GameEvent.AnalyticsEvent)
            .SetData(AnalyticsEvent.FunnelEventStarted)
            .SetData(msg.Get<FunnelEvent>());
    }

    /// <summary>
    /// Records a funnel step once per account and reports it to analytics.
    /// </summary>
    private void OnFunnelCompleted(GameMessage msg) 
    {
        var funnel = msg.Get<FunnelEvent>();

        if (playerData == null)
        {
			// Without player data the step can't be stored yet, so a poll waits for playerData and
			// then re-broadcasts the same FunnelCompleted message.
			ThreadedDelegate.ExecuteUpdateLoop(() => 
            {
            	if (playerData == null)
                	return true;
				
                BroadcastMessage(GameEvent.FunnelCompleted)
                    .SetData(funnel);

                return false;
            });
		}
		
        if (playerData == null)
            return;

        // Contains keeps each funnel step recorded once, so repeated broadcasts neither save nor
        // report again.
        if (!playerData.completedFunnels.Contains(funnel))
        {
            playerData.completedFunnels.Add(funnel);
            SaveGame();

             BroadcastMessage(GameEvent.AnalyticsEvent)
				.SetData(AnalyticsEvent.FunnelEventCompleted)
				.SetData(funnel);
        }
    }

	/// <summary>
	/// Applies GamePreferences to the mixer and the frame rate, then persists them. Reading
	/// preferences may itself broadcast PreferencesUpdated on first access.
	/// </summary>
	private void OnPreferencesUpdated(GameMessage msg) 
	{
		// Loads the mixer asset afresh instead of using the mixer property; the local variable
		// hides that property for the rest of the method.
		var mixer = Resources.Load<AudioMixer>("MasterAudioMix");
		if (preferences.soundEffects)
		{
			// ClearFloat hands an exposed parameter back to snapshot control, while SetFloat pins
			// it to -50 until it is cleared again.
			mixer.ClearFloat("SFXVolume");
		}
		else
			mixer.SetFloat("SFXVolume", -50);

		if (preferences.music)
		{
			mixer.ClearFloat(MENU_MUSIC_VOLUME);
			mixer.ClearFloat(GAME_MUSIC_VOLUME);
		}
		else
		{
			mixer.SetFloat(MENU_MUSIC_VOLUME, -50);
			mixer.SetFloat(GAME_MUSIC_VOLUME, -50);
		}
		
		// The target frame rate comes from preferences here, replacing the 60 set while booting.
		Application.targetFrameRate = preferences.targetFPS;

		// Stored as JSON under PREF_STORAGE; the preferences getter reads this string back on the
		// next launch.
		PlayerPrefs.SetString(PREF_STORAGE, JsonConvert.SerializeObject(preferences));
	}

	private void OnChatRoomUpdated(GameMessage msg)
	{
		var val = msg.Get<ChatRoom>();
		// Inserts a new room or replaces an existing one with the same id.
		chatRooms.AddOrUpdate(val.id, val);
	}

	/// <summary>
	/// Appends a chat message to its room once and, where it applies, shows a notification.
	/// </summary>
	private void OnChatMessageReceived(GameMessage msg)
	{
		var val = msg.Get<ChatMessage>();
		if (!chatRooms.ContainsKey(val.chatRoomId))
			return;
		var msgList = chatRooms[val.chatRoomId].messages;
		// Linear scan on messageId, so a redelivered message is not added twice.
		for (int i = 0; i < msgList.Count; i++)
		{
			// early out if already exists
			if (msgList[i].messageId == val.messageId)
				return;
		}
		msgList.Add(val);

		// Notifies only for messages from someone else, outside the global room, while the chat
		// menu is closed. playerData must be loaded here.
		if (val.senderId != playerData.playerIdentifier && val.chatRoomId != ChatRoom.globalChatRoom && Menu.Find<Menu_Chat>() == null)
			Menu_NotificationBar.ShowNotification(
				Localization.MENU_NOTIFICATION_NEWCHAT_TITLE, 
				String.Format("{0}: {1}", val.senderDisplayName, val.message));
	}

	private void OnGroupInviteReceived(GameMessage msg)
	{
		// The invite replaces the current group. The notification shows the first member display
		// name, so the list must not be empty.
		queueGroup = msg.Get<MatchmakingQueueGroup>();
		Menu_NotificationBar.ShowNotification(
			Localization.MENU_NOTIFICATION_GROUP_INVITE_TITLE,
			string.Format(Localization.MENU_NOTIFICATION_GROUP_INVITE_DESC, queueGroup.memberDisplayNames[0]));
	}

	private void OnGroupUpdated(GameMessage msg)
	{
		queueGroup = msg.Get<MatchmakingQueueGroup>();
	}

	/// <summary>
	/// Leaves the matchmaking queue only when a group is held, and clears the group first.
	/// </summary>
	private void OnLeaveGroup(GameMessage msg)
	{
		if (queueGroup != null)
		{
			queueGroup = null;
			NetService.Instance.LeaveQueue();
		}
	}

	private void OnUnitHealthChanged(GameMessage msg)
	{
	}

	/// <summary>
	/// The payload is the dying unit followed by a GameObject whose GameUnit is treated as the
	/// killer for scoring.
	/// </summary>
	private void OnUnitDied(GameMessage msg)
	{
		var realUnit = msg.Get<GameUnit>();
		var owningGameObject = msg.Get<GameObject>();
		// The killer object may be missing or destroyed; in that case scoring is skipped but
		// analytics and the alive flag still update.
		if (owningGameObject)
		{
			var gUnit = owningGameObject.GetComponent<GameUnit>();
			CalculateScoring(gUnit, realUnit);
		}

		BroadcastMessage(GameEvent.AnalyticsEvent)
			.SetData(AnalyticsEvent.UnitKilled)
			.SetData(realUnit.data);

		// mark on network that the player unit is dead
		if (realUnit.isOwner)
		{
			// Only the owning side reports, and only for units it controls locally or bots, so
			// each unit's PlayerUnitAlive flag has one writer. GameStateUpdateMissionRunning
			// counts this flag to detect a party wipe.
			if (realUnit.isMine || realUnit.isBot)
			{
				if (realUnit.owningPlayer != null)
				{
					NetService.Instance.SetPlayerProperty(realUnit.owningPlayer.playerId, PlayerProperty.PlayerUnitAlive, false);
				}
			}
		}
	}
	/// <summary>
	/// Counterpart to OnUnitDied: the payload is the unit and a self-revive flag. The same owner
	/// rules set PlayerUnitAlive back to true.
	/// </summary>
	private void OnUnitRevived(GameMessage msg)
	{
		var realUnit = msg.Get<GameUnit>();
		var fromSelfRevive = msg.Get<bool>();

		BroadcastMessage(GameEvent.AnalyticsEvent)
			.SetData(AnalyticsEvent.UnitRevived)
			.SetData(fromSelfRevive);

		// mark on network that the player unit is alive
		if (realUnit.isOwner)
		{
			if (realUnit.isMine || realUnit.isBot)
			{
				NetService.Instance.SetPlayerProperty(realUnit.owningPlayer.playerId, PlayerProperty.PlayerUnitAlive, true);
			}
		}
	}

	/// <summary>
	/// A true payload means the mission was won.
	/// </summary>
	void OnGameModeEnded(GameMessage msg)
	{
		SwitchState(msg.Get<bool>() ? GameState.MissionWon : GameState.MissionLost);
		GLog.Log("OnGameModeEnded");
	}

	/// <summary>
	/// When a unit this client owns spawns, it is marked alive for the host's wipe check. For the
	/// local player's own unit, one charge is spent on each equipped party aura.
	/// </summary>
	void OnPlayerGameUnitAdded(GameMessage msg)
	{
		var value = msg.Get<GameUnit>();
		if (value.isOwner)
		{
			if (value.isMine || value.isBot)
			{
				NetService.Instance.SetPlayerProperty(value.owningPlayer.playerId, PlayerProperty.PlayerUnitAlive, true);

				if (value.isMine)
				{
					foreach (var itemId in value.playerUnitData.items)
					{
						LootedItem item = null;
						if (playerData.inventory.TryGetValue(itemId, out item) && item.slotType == EquipmentSlotType.PartyAura)
						{
							var party = item as LootedPartyAura;
							if (party != null)
							{
								// Charges never drop below 0. An aura left at 0 is deleted the
								// next time VerifySaveGame runs.
								party.charges = Mathf.Max(party.charges-1, 0);
							}
						}
					}
				}
			}
		}
	}
	void OnOpenCrate(GameMessage msg)
	{

	}

	/// <summary>
	/// Adds the item, or replaces the entry with the same id, then saves.
	/// </summary>
	void OnItemAquired(GameMessage msg)
	{
		var item = msg.Get<LootedItem>();

		playerData.inventory.AddOrUpdate(item.id, item);
		SaveGame();
	}

	/// <summary>
	/// Equips an item on a unit slot. The payload is read in order: the item, the unit id, then the
	/// slot index.
	/// </summary>
	void OnItemEquipped(GameMessage msg)
	{
		var item = msg.Get<LootedItem>();

		//Unequip items based on the slots the new item takes
		msg.PrepareForDelegateCallback();
		// PrepareForDelegateCallback rewinds the payload reader so OnItemUnequipped can read the
		// item as its own first value. That clears the item from every unit, and the reader is
		// left past the item, so the next two reads return the unit id and slot.
		OnItemUnequipped(msg);


		var unitData = msg.Get<int>();
		var slotIndex = msg.Get<int>();

		// The unit id must be present in playerData.units or the indexer throws.
		var unit = playerData.units[unitData];

		// every time an item is equipped, remove other items so there aren't orphanned dependencies
		unit.items.RemoveAll(q => !playerData.inventory.ContainsKey(q));
		// This second RemoveAll indexes the inventory directly. It is safe only because the line
		// above already dropped ids missing from the inventory; together they leave no other item
		// of the same slot type on the unit.
		unit.items.RemoveAll(q => playerData.inventory[q].slotType == item.slotType);

		// Update equipped item
		unit.items.Add(item.id);
		// The item records where it sits, so the loop below can find other items claiming the same
		// unit and slot.
		item.equippedSlot = slotIndex;
		item.equippedUnit = unitData;

		//Set the equipped flag on items that are no longer attached to their slots
		foreach (var entry in playerData.inventory)
		{
			if (entry.Key == item.id)
			{
				continue;
			}

			// Any other item still claiming this unit and slot gets an ItemUnequipped message.
			// Those run on a later queue pass and reset that item's slot fields.
			if (entry.Value.equippedUnit == unitData && entry.Value.equippedSlot == slotIndex)
			{
				BroadcastMessage(GameEvent.ItemUnequipped)
					.SetData(entry.Value);
			}
		}

		SaveGame();
	}

	/// <summary>
	/// Clears the slot fields on both the inventory entry and the instance in the message, since
	/// the two may be different objects, and removes the id from every unit.
	/// </summary>
	void OnItemUnequipped(GameMessage msg)
	{
		var item = msg.Get<LootedItem>();

		if (playerData.inventory.ContainsKey(item.id))
		{
			//Set the equipped slot to unused
			playerData.inventory[item.id].equippedSlot = -1;
			playerData.inventory[item.id].equippedUnit = -1;
		}

		//Update the item that was passed in
		item.equippedSlot = -1;
		item.equippedUnit = -1;

		//Remove this item from units
		foreach (var unit in playerData.units)
		{
			unit.Value.items.RemoveAll(q => q == item.id);
		}

		SaveGame();
	}

	void OnItemConsumed(GameMessage msg)
	{
		// consumed items are destroyed
		var item = msg.Get<LootedItem>();

		// Units are cleaned and the save made only if the id was actually in the inventory, so a
		// repeated consume does nothing.
		if (playerData.inventory.Remove(item.id))
		{
			foreach (var unit in playerData.units)
			{
				unit.Value.items.RemoveAll(q => q == item.id);
			}

			SaveGame();
		}
	}

	void OnUpgradeItem(GameMessage msg)
	{
	}

	/// <summary>
	/// The unequip and consume messages are only queued and run on a later pass. The inventory
	/// entry is removed right away, so by the time ItemConsumed runs its Remove finds nothing and
	/// it returns without saving.
	/// </summary>
	void OnItemSold(GameMessage msg)
	{
		var item = msg.Get<LootedItem>();

		// for safety un-equip it
		BroadcastMessage(GameEvent.ItemUnequipped)
			.SetData(item);

		BroadcastMessage(GameEvent.ItemConsumed)
			.SetData(item);

		// now actually remove it from the account
		playerData.inventory.Remove(item.id);

		// add currency for that price
		BroadcastMessage((GameEvent.AddCurrency))
			.SetData(CurrencyType.Currency1)
			.SetData(StatFunctions.GetSellPrice(item, dataModel.globals));
		SaveGame();
	}

	/// <summary>
	/// Applies an XP change to one owned unit, recomputes its level, and pushes a level-up to any
	/// spawned unit with that data id.
	/// </summary>
	void OnXPChanged(GameMessage msg)
	{
		var unitId = msg.Get<int>();
		var changeAmount = msg.Get<int>();

		if (!playerData.units.ContainsKey(unitId))
		{
			return;
		}

		var unit = playerData.units[unitId];

		// XP never goes below 0, even for large negative changes.
		unit.experience = Mathf.Max(0, unit.experience + changeAmount);

		GLog.LogFormat(GLogCategory.XPItemSales, "{0} (level {1}) got {2} xp, now at {3} xp.", unitId, unit.level, changeAmount, unit.experience);

		var nextLevel = StatFunctions.GetLevelFromXP(unit.experience, dataModel.globals);
		// At or above the level cap, the level is pinned to maxLevel and XP is reset to that
		// level's threshold, so extra XP beyond the cap is discarded.
		if (nextLevel >= dataModel.globals.maxLevel)
		{
			nextLevel = dataModel.globals.maxLevel;
			unit.experience = StatFunctions.GetXPForLevel(nextLevel, dataModel.globals);
		}

		// Example: a unit at level 4 whose new XP maps to level 5 gets level 5, and each spawned
		// player unit with this data id is set to 5 and announced with UnitLeveledUp.
		if (unit.level != nextLevel)
		{
			unit.level = nextLevel;

			GLog.LogFormat(GLogCategory.XPItemSales, "{0} leveled up to {1}", unitId, nextLevel);

			foreach (var gameUnit in GameUnit.playerUnits)
			{
				if (gameUnit.data.id == unitId)
				{
					gameUnit.SetLevel(nextLevel);
					BroadcastMessage(GameEvent.UnitLeveledUp, gameUnit);
				}
			}
		}

		SaveGame();
	}

	/// <summary>
	/// Adds a signed amount to one currency, clamped at 0, saves, and re-broadcasts the result as
	/// CurrencyChanged with the new total and the requested change.
	/// </summary>
	void OnAddCurrency(GameMessage msg)
	{
		var currencyId = msg.Get<CurrencyType>();
		// Ad is a cost marker rather than a balance, so it returns before the amount is read and
		// nothing is stored. Negative Ad amounts from purchases end here too.
		if (currencyId == CurrencyType.Ad)
			return;
		var amount = msg.Get<int>();

		int currentAmount = playerData.GetCurrency(currencyId);
		// Example: a balance of 30 with an amount of -50 becomes 0, and CurrencyChanged carries 0
		// and -50.
		currentAmount = Mathf.Max(0, currentAmount + amount);
		playerData.SetCurrency(currencyId, currentAmount);

		SaveGame();

		BroadcastMessage(GameEvent.CurrencyChanged, currencyId, currentAmount, amount);
	}

	void OnCurrencyChanged(GameMessage msg)
	{

	}

	/// <summary>
	/// A skin is added to every owned unit whose data-model skin list contains it; units that
	/// already have it are left alone.
	/// </summary>
	void OnSkinUnlocked(GameMessage msg)
	{
		var value = msg.Get<SkinData>();
		foreach (var unit in playerData.units)
		{
			if (dataModel.units[unit.Key].skins.Contains(value) && !unit.Value.unlockedSkins.Contains(value.id))
			{
				unit.Value.unlockedSkins.Add(value.id);
			}
		}
		SaveGame();
	}

	/// <summary>
	/// Payload order is skin id, then unit id; the unit must exist in playerData.units.
	/// </summary>
	void OnSkinSelected(GameMessage msg)
	{
		int skinId = msg.Get<int>();
		int unitId = msg.Get<int>();
		playerData.units[unitId].selectedSkin = skinId;
		SaveGame();
	}

	void OnUnitUnlocked(GameMessage message)
	{
		var unitId = message.Get<int>();
		playerData.units[unitId].hired = true;
		SaveGame();
	}

	void OnLevelUpUnit(GameMessage message)
	{

	}

	/// <summary>
	/// Grants or renews a time-limited unlock lasting the given number of minutes from now.
	/// </summary>
	void OnTimeBasedItemUnlocked(GameMessage msg)
	{
		var item = msg.Get<PurchasableItem>();
		var minutes = msg.Get<int>();
		// Expired unlocks are processed before the lookup, so an expired entry is not renewed in
		// place.
		playerData.CheckTimedUnlocks(utcNow);
		var endTime = utcNow.AddMinutes(minutes);

		var currentUnlock = playerData.GetTimedUnlock(item);
		if (currentUnlock != null)
		{
			// Renewal replaces the end time rather than adding to it. Example: 20 minutes left
			// plus a new 30 minute unlock ends 30 minutes from now.
			currentUnlock.unlockedEndTime = endTime;
		}
		else
		{
			var timedUnlock = new TimedPurchasableItem()
			{
				unlockedEndTime = endTime
			};
			timedUnlock.SetItem(item);
			playerData.timedUnlockItems.Add(timedUnlock);
		}

		SaveGame();
	}

	/// <summary>
	/// Adds progress to an achievement, and on completion pays its rewards, shows a notification
	/// and reports analytics. The message is marked failed when the id is unknown, a prerequisite
	/// is incomplete, or the achievement was already complete.
	/// </summary>
	void OnAchievementProgressUpdated(GameMessage msg)
	{
		var id = msg.Get<Achievement>();
		var increment = msg.Get<int>();

		AchievementData matchedAchievement = null;
		if (!dataModel.achievements.TryGetValue((int)id, out matchedAchievement))
		{
			msg.SetAsFailed();
			return;
		}

		// not completed if a previous achievement hasn't been completed
		var cur = matchedAchievement;
		// Walks the whole chain of prerequisites, not only the direct one. Example: C requires B,
		// B requires A; incomplete A fails C. The walk stops at an id of -1 or at an id missing
		// from the data model.
		while (cur.requiredCompletedAchievement > -1)
		{
			AchievementData check = null;
			if (dataModel.achievements.TryGetValue(cur.requiredCompletedAchievement, out check))
			{
				if (!playerData.IsAchievementComplete(check))
				{
					msg.SetAsFailed();
					return;
				}
				else
				{
					cur = check;
				}
			}
			else
				break;
		}

		bool didComplete = playerData.IsAchievementComplete(matchedAchievement);
		if (didComplete)
		{
			msg.SetAsFailed(); // already completed, don't give rewards
			return;
		}

		// Progress always grows by the increment. Completion is judged afterwards by PlayerData's
		// own rule.
		playerData.SetAchievementProgress(matchedAchievement, playerData.GetAchievementProgress(matchedAchievement) + increment);
		if (!didComplete && playerData.IsAchievementComplete(matchedAchievement))
		{
			// notification
			var sb = new StringBuilder();
			sb.AppendLine(Localization.GetStringFormat("ACHIEVEMENT_NAME_{0}", matchedAchievement.id)); 
			sb.AppendLine(Localization.GetStringFormat("ACHIEVEMENT_DESC_{0}", matchedAchievement.id)); 
			for (int i = 0; i < matchedAchievement.rewards.Count; i++)
			{
				PurchaseCost c = matchedAchievement.rewards[i];
				var type = c.GetCurrencyID();
				// Rewards without a currency id are skipped entirely: no currency is paid and no
				// text is added.
				if (String.IsNullOrEmpty(type))
					continue;

				BroadcastMessage(GameEvent.AddCurrency)
					.SetData(c.currencyType)
					.SetData(c.amount);

				// Each reward adds "+amount, " to the text, and the trailing comma and space are
				// trimmed when the notification is built.
				sb.Append(String.Format("+{0}, ", c.GetCostText(LocalizedText.TextOperation.ToUpper)));
			}
			// Tapping the notification opens the platform achievements UI.
			Menu_NotificationBar.ShowNotification(Localization.NOTIFICATION_ACHIEVEMENT_COMPLETE, sb.ToString().TrimEnd(' ', ','), Social.Active.ShowAchievementsUI);

            BroadcastMessage(GameEvent.AnalyticsEvent).SetData(AnalyticsEvent.AchievementUnlocked).SetData(matchedAchievement);

			GLog.LogFormat("Completed achievement {0}", matchedAchievement.ToString());
		}

		SaveGame();

		// Sends the increment, not the new total, to the social platform, and does so even when
		// nothing completed.
		SocialManager.ReportAchievementProgress(matchedAchievement, increment);
	}


    /// <summary>
    /// Turns a list of ItemInfo into real items. Crates are opened, and everything is handed out
    /// through GiveItemsToPlayer. An empty or null list returns before the flag is read.
    /// </summary>
    private void OnRedeemItems(GameMessage msg)
    {
        var items = msg.Get<List<ItemInfo>>();

        if (items == null || items.Count == 0)
            return;

        var showItems = msg.Get<bool>();

        // Item generation is based on the levels of hired units only.
        List<int> myLevels = playerData.units.Where(q => q.Value.hired).Select(q => q.Value.level).ToList();
        GameMetaData metadata = dataModel.gameMetaData;

        List<object> itemDrops = new List<object>();
        foreach (var item in items)
        {
            var obj = item.GetItem(myLevels, metadata.globals.defaultItemRarityChances, metadata);
            switch (item.itemType)
            {
                case ItemType.CRATE:
                {
                    var crate = obj as PurchasableItemCrate;
                    // Crate contents are given directly. Any ItemInfo among them is re-broadcast
                    // as a new RedeemItems with the flag set to true, so nested drops do not open
                    // another dialog.
                    var drops = crate.OpenCrate(myLevels, metadata);
                    var convertedToEquipmentList =
                        drops
                            .Where(q => q is ItemInfo)
                            .Select(q => (ItemInfo) q)
                            .ToList();
                    GiveItemsToPlayer(drops.ToArray());
                    if (convertedToEquipmentList.Count > 0)
                    {
                        BroadcastMessage(GameEvent.RedeemItems, convertedToEquipmentList, true);
                    }
                    break;
                }
                default:
                {
                    GiveItemsToPlayer(obj);
                    break;
                }
            }

            itemDrops.Add(obj);
        }

        // The results dialog is opened, or reused when already open, only when the flag is false.
        // It lists the top-level objects, including unopened crates, not their contents.
        if (!showItems && itemDrops.Count > 0)
        {
            var menu = Menu.Find<Menu_RedeemItemsDialog>();
            if (menu == null)
                menu = Menu.Display<Menu_RedeemItemsDialog>();
            menu.SetItems(itemDrops);
        }
    }

	/// <summary>
	/// Raises a perk slot's upgrade count by one, starting at 1 for a slot never upgraded; an
	/// unknown unit marks the message failed without saving.
	/// </summary>
	void OnUnitPerkUnlocked(GameMessage msg)
	{
		var unitId = msg.Get<int>();
		var perkSlot = msg.Get<AbilityPerkSlot>();
		PlayerUnitData unitData = null;

		if (playerData.units.TryGetValue(unitId, out unitData))
		{
			int perkUpgrade = 0;
			if (unitData.perkUpgrades.TryGetValue(perkSlot, out perkUpgrade))
			{
				unitData.perkUpgrades[perkSlot]++;
			}
			else
			{
				unitData.perkUpgrades.Add(perkSlot, 1);
			}

			SaveGame();
		}
		else
		{
			msg.SetAsFailed();
		}
	}

    /// <summary>
    /// Advances the streak counter that OnAuthenticated resets.
    /// </summary>
    void OnDailyRewardRedeemed(GameMessage msg)
    {
        playerData.dailyRewardCounter++;

        SaveGame();
    }
    #region IAP

    /// <summary>
    /// True only after OnInitialized has stored both the controller and the extension provider.
    /// </summary>
    public static bool IAPInitialized
    {
        get
        {
            return mStoreController!=null && mStoreExtensionProvider !=null;
        }
    }

	/// <summary>
	/// Shows an ad and maps the result: Finished runs completedAction, Failed or Skipped runs
	/// failedAction. Either action may be null.
	/// </summary>
	public static void ShowRewardedAd(Action completedAction, Action failedAction)
	{
		var options = new ShowOptions
		{
			resultCallback = result =>
			{
				switch (result)
				{
					case ShowResult.Finished:
						if (completedAction != null)
							completedAction();
						break;
					case ShowResult.Failed:
					case ShowResult.Skipped:
						if (failedAction != null)
							failedAction();
						break;
				}
			}
		};

		Advertisement.Show(string.Empty, options);
	}

	/// <summary>
	/// Maps the three currencies to their store SKUs; any other currency gets an empty string.
	/// </summary>
	public static string GetCurrencySku(CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Currency1:
                return "com.torlanex.dashgalactic.softcurrency";
            case CurrencyType.Currency2:
                return "com.torlanex.dashgalactic.premiumsoftcurrency";
            case CurrencyType.Currency3:
                return "com.torlanex.dashgalactic.hardcurrency";
        }

        return string.Empty;
    }

    /// <summary>
    /// Reverse of GetCurrencySku; an unrecognized id falls back to Currency1.
    /// </summary>
    public static CurrencyType GetCurrencyType(string productId)
    {
        switch (productId)
        {
            case "com.torlanex.dashgalactic.softcurrency":
                return CurrencyType.Currency1;
            case "com.torlanex.dashgalactic.premiumsoftcurrency":
                return CurrencyType.Currency2;
            case "com.torlanex.dashgalactic.hardcurrency":
                return CurrencyType.Currency3;
        }

        return CurrencyType.Currency1;
    }

    /// <summary>
    /// Starts a real-money purchase. It does nothing until the store is initialized or when the
    /// product is missing or not available.
    /// </summary>
    public static void PurchaseItem(string productId)
    {
        if (!IAPInitialized)
            return;

        // The product is kept in pendingPurchase so CompletePendingTransaction can confirm it
        // later.
        pendingPurchase = mStoreController.products.WithID(productId);
        if (pendingPurchase != null && pendingPurchase.availableToPurchase)
        {
            Menu.Display<Menu_IAPOverlay>();
            BroadcastMessage(GameEvent.IAPStarted);
            BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.BeginIAPProcess);
            BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.IAPStarted)
                .SetData(productId);
            // The store answers through ProcessPurchase or OnPurchaseFailed; the overlay and the
            // IAPStarted message are sent before that.
            mStoreController.InitiatePurchase(pendingPurchase);
        }
    }

    /// <summary>
    /// Opens the confirmation modal for a soft-currency purchase. Confirming it is expected to
    /// broadcast PurchaseItemConfirmed.
    /// </summary>
    void OnPurchaseItem(GameMessage msg)
    {
        var item = msg.Get<PurchasableItem>();
        Debug.LogFormat("Attempting to purchase item {0}", item);
		Menu_ConfirmPurchaseModal confirmationMenu = Menu.Display<Menu_ConfirmPurchaseModal>();
		confirmationMenu.item = item;
    }

    /// <summary>
    /// Checks the player can afford the item in the chosen currency and, if so, charges and grants
    /// it, after a rewarded ad when any cost is of type Ad.
    /// </summary>
    void OnPurchaseItemConfirmed(GameMessage msg)
    {
        var item = msg.Get<PurchasableItem>(0);
        var currency = msg.Get<CurrencyType>(1);
        var hasAllPrices = true;
        bool mustWatchAd = false;
        // Ad costs only set the ad flag. When requiresAllCosts is false, only costs in the chosen
        // currency are checked. Example: costs of 100 Currency1 and 5 Currency3 with Currency3
        // chosen check only the 5.
        foreach (var price in item.costs)
        {
            if (price.currencyType == CurrencyType.Ad)
            {
                mustWatchAd = true;
                continue;
            }

            if (!item.requiresAllCosts && price.currencyType != currency)
                continue;

            var amount = price.amount;
            if (amount > playerData.GetCurrency(price.currencyType))
            {
                hasAllPrices = false;
                break;
            }
        }

        if (hasAllPrices)
        {
			// A quantity of 0 is treated as 1, and the granting loop below repeats per unit of
			// quantity.
			if (item.quantity == 0)
				item.quantity = 1;

			// Deducts by broadcasting negative AddCurrency amounts. Ad costs are also sent here,
			// and OnAddCurrency ignores them. Balances change only when those queued messages are
			// delivered.
			System.Action afterAd = () =>
			{
				foreach (var price in item.costs)
				{
					if (!item.requiresAllCosts && price.currencyType != currency)
						continue;

					var amount = price.amount;
					BroadcastMessage(GameEvent.AddCurrency)
						.SetData(price.currencyType)
						.SetData(-price.amount);
				}

				for (int i = 0; i < item.quantity; i++)
				{
					if (item is SkinData)
					{
						BroadcastMessage(GameEvent.SkinUnlocked).SetData(item);
					}
					else if (item is UnitData)
					{
						BroadcastMessage(GameEvent.UnitUnlocked).SetData((item as UnitData).id);
					}
					else if (item is MissionData)
					{
						// A mission unlocked by watching an ad lasts 1 minute; otherwise it lasts
						// missionCycleInterval minutes.
						if (mustWatchAd)
						{
							BroadcastMessage(GameEvent.TimeBasedItemUnlocked).SetData(item).SetData(1);
						}
						else
						{
							BroadcastMessage(GameEvent.TimeBasedItemUnlocked).SetData(item).SetData(dataModel.globals.missionCycleInterval);
						}
					}
					else if (item is PurchasableItemCrate)
					{
						// Crates and party auras go through RedeemItems with the flag false, so
						// the redeem dialog shows them.
						var fake = new ItemInfo(){ itemId = item.id, itemType = ItemType.CRATE };
						BroadcastMessage(GameEvent.RedeemItems, new List<ItemInfo>(){fake}, false);
					}
                    else if (item is PartyAuraData)
                    {
                        var mission = item as PartyAuraData;
                        var aura = new ItemInfo(){ itemId = mission.id, itemType = ItemType.PARTY_AURA};
                        BroadcastMessage(GameEvent.RedeemItems, new List<ItemInfo>(){aura}, false);
                    }
				}

                BroadcastMessage(GameEvent.AnalyticsEvent)
                    .SetData(AnalyticsEvent.ItemPurchased)
                    .SetData(item)
                    .SetData(currency);
			};

			// With an ad cost the grant runs only once the ad finishes. The failure action is
			// null, so a skipped or failed ad grants and charges nothing.
			if (mustWatchAd)
			{
				ShowRewardedAd(afterAd, null);
			}
			else
			{
				afterAd();
			}
		}
        else
        {
            // Failing the message runs the sender's failure actions. The insufficient-currency
            // modal is opened only if it is not already showing.
            msg.SetAsFailed();
			if (Menu.Find<Menu_InsufficientCurrencyModal>() == null)
			{
				Menu.Display<Menu_InsufficientCurrencyModal>();
			}
        }
    }

    /// <summary>
    /// IAP.Initialize must run before reading IAP.productList. Every listed product is registered
    /// with the builder, and the store reports back through OnInitialized or OnInitializeFailed.
    /// </summary>
    void InitializeIAP()
    {
        IAP.Initialize();
        RegisterIAPCallbacks();
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (var prod in IAP.productList.products)
        {
            builder.AddProduct(prod.productId, prod.unityProductType);
        }

        UnityPurchasing.Initialize(this, builder);
    }

	/// <summary>
	/// Registered under this object as context, like the handlers in SetupCallbacks, so
	/// ClearCallbacks removes them too.
	/// </summary>
	void RegisterIAPCallbacks()
	{
		Subscribe(GameEvent.PurchaseItem, OnPurchaseItem, this, -1000);
		Subscribe(GameEvent.PurchaseItemConfirmed, OnPurchaseItemConfirmed, this, -1000);
	}

	public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogErrorFormat("Store failed to initialize. Error: {0}", error);
    }

    /// <summary>
    /// Handles a purchase the store reports as made. A receipt that fails local validation is
    /// completed without reward. Otherwise the result stays Pending until
    /// CompletePendingTransaction confirms it after server validation.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool validPurchase = true;
        bool sandboxPurchase = false;
        // The store receipt is JSON; its Store field picks the store below, and anything not Apple
        // or Amazon is treated as Google Play.
        var data = JsonConvert.DeserializeObject<UnityPurchaseReceipt>(e.purchasedProduct.receipt);
        var val = new ReceiptValidation
        {
            productId = e.purchasedProduct.definition.id,
            isValid = false,
            sandbox = sandboxPurchases,
            receipt = data,
            transactionId = e.purchasedProduct.transactionID,
            userId = playerData.playerIdentifier
        };

        switch (data.Store)
        {
            case "AppleAppStore":
                val.store = ThirdPartyStore.AppStore;
                break;
            case "Amazon":
                val.store = ThirdPartyStore.AmazonStore;
                break;
            default:
                val.store = ThirdPartyStore.GooglePlayStore;
                break;
        }

        // Overwrites the slot set by PurchaseItem so that a purchase the store delivers on its
        // own, such as one left over from an earlier session, can still be confirmed.
        pendingPurchase = e.purchasedProduct;
        CrossPlatformValidator validator = new CrossPlatformValidator(
                                                GooglePlayTangle.Data(), AppleTangle.Data(),
                                                Application.bundleIdentifier);
        try
        {
            // Validate throws IAPSecurityException on a bad receipt. On success the fields from
            // the validated receipts replace those taken from the raw receipt.
            var result = validator.Validate(e.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt receipt in result)
            {
                val.transactionId = receipt.transactionID;
                val.purchaseDate = receipt.purchaseDate;
                val.productId = receipt.productID;
                Debug.Log(receipt.productID);
                Debug.Log(receipt.purchaseDate);
                Debug.Log(receipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        if (validPurchase)
        {
            if (sandboxPurchase)
            {
                val.isValid = true;
                CompletePendingTransaction(val);
                return PurchaseProcessingResult.Complete;
            }
            else
            {
                // Pending tells the store to deliver this purchase again later. Offline, nothing
                // else is done, so it stays unconfirmed until a later run can validate it.
                if (isOffline)
                {
                    return PurchaseProcessingResult.Pending;
                }
                else
                {
                    // The server's answer is expected to come back into
                    // CompletePendingTransaction.
                    NetService.Instance.ValidateTransaction(val);
                    return PurchaseProcessingResult.Pending;
                }
            }
        }
        else
        {
            // An invalid receipt is completed so the store stops retrying it; no currency is
            // granted.
            return PurchaseProcessingResult.Complete;
        }
    }

    /// <summary>
    /// Confirms the stored pending product with the store whether or not it validated, then grants
    /// rewards only for a valid result.
    /// </summary>
    public void CompletePendingTransaction(ReceiptValidation validation)
    {
        mStoreController.ConfirmPendingPurchase(pendingPurchase);
        if (validation.isValid)
        {
            var item = IAP.GetProduct(validation.productId);
            // Only currency packs grant anything here: quantity units of the currency mapped from
            // goodItemId.
            switch (item.productType)
            {
                case IAPProduct.IAPProductType.CurrencyPack:
                    BroadcastMessage(GameEvent.AddCurrency, Game.GetCurrencyType(item.goodItemId), item.quantity);
                    break;
            }

            BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.PostIAPRewards);
            BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.IAPCompleted)
                .SetData(validation);

            BroadcastMessage(GameEvent.IAPCompleted, item.productId);
        }
        else
        {
            // Invalid validations are reported as PurchaseFailed with code 3.
            BroadcastMessage(GameEvent.PurchaseFailed, 3);
        }
    }

    /// <summary>
    /// Reports a store-side failure to analytics and broadcasts PurchaseFailed with the failure
    /// reason as an int.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        BroadcastMessage(GameEvent.AnalyticsEvent)
            .SetData(AnalyticsEvent.IAPCancelled)
            .SetData(p.ToString());

        BroadcastMessage(GameEvent.PurchaseFailed, (int)p);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;
        mStoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Only Apple platforms restore here. Restored purchases come back through ProcessPurchase like
    /// new ones, and the callback only logs.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IAPInitialized)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = mStoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// These price helpers all use FindProduct. Before the store is ready or for an unknown id they
    /// return 0, "usd" or "$0.00".
    /// </summary>
    public decimal GetItemPrice(string productId)
    {
        var product = FindProduct(productId);

        if (product != null)
            return product.metadata.localizedPrice;

        return new decimal(0);
    }

    public string GetCurrencyCode(string productId)
    {
        var product = FindProduct(productId);

        if (product != null)
            return product.metadata.isoCurrencyCode;

        return "usd";
    }

    public string GetItemPriceWithCurrency(string productId)
    {
        var product = FindProduct(productId);

        if (product != null)
            return product.metadata.localizedPriceString;

        return string.Format("$0.00");
    }

    /// <summary>
    /// Linear search over all store products by definition id; null when IAP is not initialized.
    /// </summary>
    Product FindProduct(string productId)
    {
        if (!IAPInitialized)
            return null;

        for (int i = 0; i < mStoreController.products.all.Length; i++)
        {
            var product = mStoreController.products.all[i];
            if (product.definition.id == productId)
            {
                return product;
            }
        }

        return null;
    }
#endregion

    #region Game Messaging

	/// <summary>
	/// Set once by InitGameMessaging; every public messaging entry point calls it lazily, so
	/// messages and subscriptions work even before Awake.
	/// </summary>
	static bool initialized = false;

	/// <summary>
	/// Messages waiting for delivery, in broadcast order.
	/// </summary>
	static Queue<GameMessage> queuedGameMessages;
	/// <summary>
	/// Per-event delegate lists, kept sorted by ascending priority.
	/// </summary>
	static Dictionary<GameEvent, List<GameMessageDelegate>>	callbacks;
	/// <summary>
	/// Priority per delegate; used when inserting into the sorted lists and removed on unsubscribe.
	/// Delegates that wrap the same method on the same target are equal keys.
	/// </summary>
	static Dictionary<GameMessageDelegate, int> callbackPriorities;
	/// <summary>
	/// Delegates registered per context, keyed by the context's hash code, so UnsubscribeAll can
	/// find them.
	/// </summary>
	static Dictionary<int, PooledList<GameMessageDelegate>>	callbackContexts;
	/// <summary>
	/// Events registered per context, so UnsubscribeContext knows which event lists to clean.
	/// </summary>
	static Dictionary<int, PooledList<GameEvent>> callbackTypes;
	/// <summary>
	/// Pool of delivered messages reused by BroadcastMessage to avoid allocation.
	/// </summary>
	static Stack<GameMessage> messageStack;
    /// <summary>
    /// Contexts and single delegates waiting for removal at the start of the next queue pass;
    /// removal is deferred so lists are never changed mid-delivery.
    /// </summary>
    static HashSet<int> unsubscribeContexts;
    static HashSet<KeyValuePair<GameEvent, GameMessageDelegate>> unsubscribeDelegates;

    public delegate void GameMessageDelegate(GameMessage msg);

	public static void InitGameMessaging()
	{
		if (initialized)
			return;

		queuedGameMessages = new Queue<GameMessage>();
		// The event key comparer hashes GameEvent as a byte, so events with values above 255 share
		// hash buckets; equality is still exact.
		callbacks = new Dictionary<GameEvent, List<GameMessageDelegate>>(Comparers.Create<GameEvent>((x, y) => x == y, x => (byte)x));
		callbackPriorities = new Dictionary<GameMessageDelegate, int>();
		callbackContexts = new Dictionary<int, PooledList<GameMessageDelegate>>(Comparers.Int);
		callbackTypes = new Dictionary<int, PooledList<GameEvent>>(Comparers.Int);

		messageStack = new Stack<GameMessage>();
		unsubscribeContexts = new HashSet<int>();
		unsubscribeDelegates = new HashSet<KeyValuePair<GameEvent, GameMessageDelegate>>();

		initialized = true;
	}

	/// <summary>
	/// Convenience overload that queues the message and appends all data values in order.
	/// </summary>
	public static GameMessage BroadcastMessage(GameEvent gameEvent, params object[] data)
	{
        return BroadcastMessage(gameEvent).SetData(data);
	}

    /// <summary>
    /// Queues a message and returns it so the caller can chain SetData, OnSuccess or OnFailure.
    /// This works because delivery happens later, on a MessageQueueUpdate pass, never inside this
    /// call.
    /// </summary>
    public static GameMessage BroadcastMessage(GameEvent gameEvent)
	{
		if (!initialized)
			InitGameMessaging();

		GameMessage message;
		// Reuses a delivered message from the pool; Reset clears its old payload and actions
		// before the new type is set.
		if (messageStack.Count > 0)
		{
			message = messageStack.Pop();
			message.Reset();
			message.type = gameEvent;
		}
		else
		{
			message = new GameMessage(gameEvent);
		}

		queuedGameMessages.Enqueue(message);

		return message;
	}

	/// <summary>
	/// Adds a delegate to an event's list in priority order and optionally records it under a
	/// context for UnsubscribeAll. Subscribing the same delegate again does not duplicate it in the
	/// list, but updates its priority and adds another context record.
	/// </summary>
	public static void Subscribe(GameEvent gameEvent, GameMessageDelegate callback, object context = null, int priority = 0)
	{
		if (!initialized)
			InitGameMessaging();

		if (!callbacks.ContainsKey(gameEvent))
		{
            callbacks.Add(gameEvent, new List<GameMessageDelegate>(defaultCallbackCapacity));
		}

		if (!callbacks[gameEvent].Contains(callback))
		{
			// iterate through current delegates to find where to inject callback
			bool injected = false;
			// Inserts before the first delegate with a strictly greater priority. Example: list
			// A(0), B(5); C(-10) goes to index 0, and D(5) goes to the end because equal
			// priorities keep subscription order.
			for (int i = 0; i < callbacks [gameEvent].Count; i++)
			{
				GameMessageDelegate del = callbacks [gameEvent] [i];
				if (callbackPriorities.ContainsKey(del) && callbackPriorities [del] > priority)
				{
					callbacks[gameEvent].Insert(i, callback);
					injected = true;
					break;
				}
			}

			// if not injected, plop it on the end
			if (!injected)
				callbacks[gameEvent].Add(callback);
		}

		if (context != null)
		{
			// Contexts are identified only by GetHashCode, so two objects with the same hash share
			// one context entry.
			int ctxt = context.GetHashCode();

			// Resubscribing cancels a pending UnsubscribeAll for the same context.
			if (unsubscribeContexts.Contains(ctxt))
			{
				unsubscribeContexts.Remove(ctxt);
			}

			if (!callbackContexts.ContainsKey(ctxt))
			{
				callbackContexts.Add(ctxt, PooledList<GameMessageDelegate>.Get(defaultCallbackCapacity));
			}

			if (!callbackTypes.ContainsKey(ctxt))
			{
				callbackTypes.Add(ctxt, PooledList<GameEvent>.Get(5));
			}

			callbackContexts[ctxt].Add(callback);
			callbackTypes[ctxt].Add(gameEvent);
		}

        // Resubscribing also cancels a pending single unsubscribe for the same event and delegate.
        foreach (var kvp in unsubscribeDelegates)
        {
            if (kvp.Key == gameEvent && kvp.Value == callback)
            {
                unsubscribeDelegates.Remove(kvp);
                break;
            }
        }

		callbackPriorities.AddOrUpdate(callback, priority);
	}

	/// <summary>
	/// Subscribes with the default priority of 0; the instruction argument is not used.
	/// </summary>
	public static void Subscribe(GameEvent gameEvent, GameMessageDelegate callback, object context, GameMessageProcessInstruction instruction)
	{
		Subscribe(gameEvent, callback, context);
	}

	/// <summary>
	/// Removal is queued and happens at the start of the next queue pass. An event that has never
	/// had a subscriber returns at once.
	/// </summary>
	public static void Unsubscribe(GameEvent gameEvent, GameMessageDelegate callback)
	{
		if (!initialized)
			InitGameMessaging();

		if (!callbacks.ContainsKey(gameEvent))
		{
			return;
		}

        unsubscribeDelegates.Add(new KeyValuePair<GameEvent, GameMessageDelegate>(gameEvent, callback));
	}

	/// <summary>
	/// Marks the context for removal of all its delegates on the next queue pass; an unknown
	/// context is ignored.
	/// </summary>
	public static void UnsubscribeAll(object context)
	{
		if (!initialized)
			InitGameMessaging();

		int ctxt = context.GetHashCode();

		if (!callbackContexts.ContainsKey(ctxt))
		{
			return;
		}

        unsubscribeContexts.Add(ctxt);
	}

    #endregion

    #region Game Messaging Updates

    /// <summary>
    /// Long-running coroutine, started in GameStateEnterBooting, that delivers queued messages once
    /// per frame and holds them back while an ad is showing.
    /// </summary>
    IEnumerator MessageQueueRealtimeUpdate()
    {
        // Allows other components to load content in the Awake()
        yield return null;

        while (true)
        {
            float nextExecute = 0;
            while (nextExecute > Time.realtimeSinceStartup)
            {
                yield return null;
            }

            while (Advertisement.isShowing)
            {
                yield return null;
            }

            // Nested coroutine: the pass finishes, including any frames spent waiting on ads,
            // before the loop continues.
            yield return MessageQueueUpdate();
            nextExecute = Time.realtimeSinceStartup + 0.032f;
            yield return null;
        }
    }

    /// <summary>
    /// One delivery pass. Pending unsubscribes are applied first, then up to maxMessagesPerFrame
    /// messages are delivered. After each one its success or failure actions run and it goes back
    /// to the pool.
    /// </summary>
    IEnumerator MessageQueueUpdate()
    {
        if (unsubscribeContexts.Count > 0)
        {
            foreach (var context in unsubscribeContexts)
            {
                UnsubscribeContext(context);
            }

            unsubscribeContexts.Clear();
        }

        if (unsubscribeDelegates.Count > 0)
        {
            foreach (var kvp in unsubscribeDelegates)
            {
                UnsubscribeDelegate(kvp);
            }

            unsubscribeDelegates.Clear();
        }

        int processedMessages = 0;
        // Messages broadcast by handlers during this pass are enqueued behind the others and may
        // be delivered in the same pass while the cap allows.
        while (queuedGameMessages.Count > 0 && processedMessages < maxMessagesPerFrame)
        {
            processedMessages ++;

            GameMessage message = queuedGameMessages.Dequeue();
			// Marks the message as having been taken from the queue.
			message.used = true;
            bool failed = false;
            if (callbacks.ContainsKey(message.type))
            {
                // Delivers to a pooled snapshot of the list, so handlers that subscribe or
                // unsubscribe during delivery do not disturb this message's iteration.
                var copy = callbacks[message.type].ToPooledList();
                for (int i = 0; i < copy.Count; i++)
                {
                	// hold params for ad to fade out
                	while (Advertisement.isShowing)
                	{
                		yield return null;
                    }

                    try
                    {
						// Rewinds the payload reader so each handler reads the data from the first
						// value.
						message.PrepareForDelegateCallback();
                        copy[i] (message);
                    }
                    catch (Exception e)
                    {
                        // A throwing handler marks the message failed but does not stop delivery
                        // to the remaining handlers.
                        failed = true;
                        GLog.LogError(GLogCategory.Menu, "Error processing GameMessage: " + message.type);
                        Console.LogException(e);
                    }

                }
                copy.ReturnToPool ();
            }

			// A handler can also fail the message explicitly with SetAsFailed; either kind of
			// failure runs onFailureActions instead of onSuccessActions.
			if (message.failed)
			{
				failed = true;
			}

            if (!failed)
            {
                foreach (var action in message.onSuccessActions)
                {
                    action();
                }
            }
            else
            {
                foreach (var action in message.onFailureActions)
                {
                    action();
                }
            }

			// Once back in the pool, the message can be handed out again by the next
			// BroadcastMessage, so callers must not keep references to it after delivery.
			messageStack.Push(message);
        }
    }

    /// <summary>
    /// Removes each delegate of the context from every event list that context registered, then
    /// returns both pooled lists and drops the context.
    /// </summary>
    void UnsubscribeContext(int context)
    {
        if (callbackContexts.ContainsKey(context))
        {
            var delList = callbackContexts[context];
            var typeList = callbackTypes[context];

            for (int i = 0; i < delList.Count; i++)
            {
                var gameDel = delList[i];
                for (int t = 0; t < typeList.Count; t++)
                {
                    // Each delegate is removed from all events recorded for the context, not only
                    // the one it was subscribed to.
                    callbacks[typeList[t]].Remove(gameDel);
                }

                if (callbackPriorities.ContainsKey(gameDel))
                    callbackPriorities.Remove(gameDel);
            }


            callbackContexts[context].ReturnToPool();
            callbackContexts.Remove(context);
            callbackTypes[context].ReturnToPool();
            callbackTypes.Remove(context);
        }
    }

    /// <summary>
    /// Removes one delegate from its event list and forgets its priority.
    /// </summary>
    void UnsubscribeDelegate(KeyValuePair<GameEvent, GameMessageDelegate> kvp)
    {
        callbacks[kvp.Key].Remove(kvp.Value);
        callbackPriorities.Remove(kvp.Value);
    }
    #endregion

    // commandline arguments
    public string menuScene;
    public bool useRandomDevice = false;

    #region Networking
    /// <summary>
    /// States of the network connection state machine built in InitializeNetworking.
    /// </summary>
    public enum NetworkConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        TestingReconnect,
    }

    /// <summary>
    /// Current network service. It is replaced on each connect attempt and by the loopback client
    /// after a mid-room disconnect, and nulled by DisconnectFromServer.
    /// </summary>
    static NetService netService;

	public static bool isHost { get { return NetService.isHost; } }
    public static bool isConnectedToServer { get { return NetService.Instance != null && NetService.Instance.netClient.isConnected; } }
    /// <summary>
    /// Offline means not connected at all, or connected through the in-process loopback client.
    /// </summary>
    public static bool isOffline 
    { 
    	get 
    	{ 
    		if (!isConnectedToServer)
    		{
    			return true;
			}

            return NetService.Instance.netClient is LoopbackClient;
        } 
    }
    
    /// <summary>
    /// Network round trip from the current service; 0 when there is none.
    /// </summary>
    public static float ping
    {
		get 
		{
            if (netService != null)
            {
                return netService.netClient.ping;
            }

            return 0;
        }
    }

    static StateMachine<NetworkConnectionState> mNetworkStateMachine;
    /// <summary>
    /// Failed connection count. Above maxConnectionRetries, OnConnectingEnter forces offline mode.
    /// Any real connection or successful reconnect probe resets it.
    /// </summary>
    static int reconnectAttempts = 0;

    /// <summary>
    /// Level names from the build info, offered as queue choices.
    /// </summary>
    public static string[] GetAvailableQueueOptions()
    {
        return buildInfo.availableLevels;
    }

    /// <summary>
    /// Starts a connection attempt only when not on a real server connection; the loopback client
    /// counts as offline, so this can leave it.
    /// </summary>
    public void ConnectToServer()
    {
        if (isOffline || !isConnectedToServer)
        {
            mNetworkStateMachine.ChangeState(NetworkConnectionState.Connecting);
        }
    }

    /// <summary>
    /// Stops the client and drops the service. Later code checks netService for null.
    /// </summary>
    public void DisconnectFromServer()
    {
        if (netService != null)
        {
            netService.netClient.Stop();
            netService = null;
        }
    }

    /// <summary>
    /// Builds the connection state machine and subscribes the room and queue handlers at priority
    /// -10, without a context, so ClearCallbacks does not remove them.
    /// </summary>
    void InitializeNetworking()
    {
        // Starts in an out-of-range state so the first ChangeState still counts as a real change.
        mNetworkStateMachine = new StateMachine<NetworkConnectionState>(unchecked((NetworkConnectionState)(-1)), (x, y) => x == y, x => (int)x);

        mNetworkStateMachine
        .AddStateEnterAction(NetworkConnectionState.Disconnected, OnDisconnectedEnter)
        .AddStateUpdateAction(NetworkConnectionState.Disconnected, OnDisconnectedUpdate)

        .AddStateEnterAction(NetworkConnectionState.Connecting, OnConnectingEnter)
        .AllowSelfTransitions(NetworkConnectionState.Connecting)
        .AddStateUpdateAction(NetworkConnectionState.Connecting, OnConnectingUpdate)
        .AddStateTransition(NetworkConnectionState.Connecting, NetworkConnectionState.Connected, OnTransitionConnectingToConnected)

        .AddStateUpdateAction(NetworkConnectionState.Connected, OnConnectedUpdate)

        .AddStateEnterAction(NetworkConnectionState.TestingReconnect, OnTestingReconnectEnter)
        .AddStateUpdateAction(NetworkConnectionState.TestingReconnect, OnTestingReconnectUpdate)
        .AddStateExitAction(NetworkConnectionState.TestingReconnect, OnTestingReconnectExit)
        .OnVerboseLog(m => { })
        .OnException(e => 
        {
        	GLog.LogException(GLogCategory.Network, e);
        });

		Subscribe(GameEvent.JoinedRoom, Instance.OnJoinedRoom, priority:-10);
		Subscribe(GameEvent.PlayerJoinedRoom, Instance.OnPlayerJoinedRoom, priority:-10);
		Subscribe(GameEvent.PlayerPropertySet, Instance.OnPlayerPropertyChanged, priority:-10);
		Subscribe(GameEvent.RoomPropertySet, Instance.OnRoomPropertyChanged, priority:-10);
		Subscribe(GameEvent.JoinedQueue, Instance.OnJoinedQueue, priority:-10);
		Subscribe(GameEvent.LeftQueue, Instance.OnLeftQueue, priority:-10);
    }

    void UpdateNetworking()
    {
        // Networking is not ticked at all until IPv6 detection completes, since OnConnectingEnter
        // picks the server address from its result.
        if (!IPv6Detection.IsComplete)
            return;
        
        if (mNetworkStateMachine != null)
        {
            mNetworkStateMachine.UpdateStateMachine();

            // Exceptions from the client update are logged so they don't break FixedUpdate.
            try
            {
                if (netService != null)
                {
                    netService.netClient.Update();
                }
            }
            catch (Exception e)
            {
                GLog.LogException(GLogCategory.Network, e);
            }
        }
    }

    /// <summary>
    /// Decides between online and offline, replaces any previous client, and starts a connection to
    /// the address family IPv6 detection found.
    /// </summary>
    void OnConnectingEnter()
    {
        var offline = false;
        if (testingMission)
            offline = true;

        // Example: with maxConnectionRetries 3, the fourth failed disconnect raises
        // reconnectAttempts to 4 and the next attempt goes straight to offline mode.
        if (reconnectAttempts > Game.buildInfo.maxConnectionRetries)
            offline = true;

        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                offline = true;
                break;
        }

        if (buildInfo.serverIPv4Address == "127.0.0.1" || buildInfo.serverIPv4Address == "localhost")
        {
        	// HACK: For mobile platforms, this is broken and completely unsupported
            GLog.Log(GLogCategory.Network, "Forcing offline mode because localhost is not supported mobile platforms");
            offline = true;
        }

        // The old client's events are reset before stopping it, so its disconnect callback does
        // not push the state machine back to Disconnected.
        if (netService != null)
        {
            GLog.LogFormat(GLogCategory.Network, "OnConnectingEnter: Cleaning previous netClient {0}", netService.netClient);
            netService.netClient.ResetEvents();
            netService.netClient.Stop();
            netService = null;
        }

        GLog.LogFormat(GLogCategory.Network, "OnConnectingEnter: IPv6Detection.Result = {0}", IPv6Detection.Result, offline);
        var serverHostName = String.Empty;
		// IPv6 hosts use the IPv6 address; any other detection result uses the IPv4 address.
		switch (IPv6Detection.Result)
		{
			case IPv6SupportType.IPv6:
				serverHostName = buildInfo.serverIPv6Address;
				break;
			default:
				serverHostName = buildInfo.serverIPv4Address;
				break;
		}

        GLog.LogFormat(GLogCategory.Network, "OnConnectingEnter: {0} Offline: {1}", serverHostName, offline);
        netService = new NetService(offline);
        // Client events drive the state machine: connecting moves it to Connected, and
        // disconnecting moves it to Disconnected.
        netService.netClient.OnConnected += () => mNetworkStateMachine.ChangeState(NetworkConnectionState.Connected);
        netService.netClient.OnDisconnected += () => mNetworkStateMachine.ChangeState(NetworkConnectionState.Disconnected);
		// Removing before adding keeps exactly one subscription however many times this state is
		// entered.
		NetService.OnEventCallback -= Instance.OnEventCallback;
		NetService.OnEventCallback += Instance.OnEventCallback;
        netService.netClient.Connect(serverHostName, Game.buildInfo.serverPort);
    }
    /// <summary>
    /// After 5 seconds in Connecting the attempt is dropped and restarted; Connecting allows self
    /// transitions, so the enter action runs again.
    /// </summary>
    void OnConnectingUpdate()
    {
        if (mNetworkStateMachine.timeInCurrentState >= 5)
        {
            GLog.LogError(GLogCategory.Network, "Been connecting for 5 seconds, probably timed out, retrying");
            DisconnectFromServer();
            ConnectToServer();
            SwitchState(GameState.ConnectingToServer);
        }
    }
    /// <summary>
    /// Only a real server connection resets the retry count and starts device verification.
    /// Loopback connections still announce ConnectedToServer and refresh metadata.
    /// </summary>
    void OnTransitionConnectingToConnected()
    {
        if (!(netService.netClient is LoopbackClient))
        {
            reconnectAttempts = 0;
            SwitchState(GameState.RequestDeviceToken);
        }
        BroadcastMessage(GameEvent.ConnectedToServer);
        NetService.Instance.RefreshMetadata();
        GLog.Log(GLogCategory.Network, "Successfully connected to the server");
    }

    /// <summary>
    /// Only while running offline and not forced offline: after 5 seconds in Connected with the
    /// game in Authenticated, a reconnect probe begins.
    /// </summary>
    void OnConnectedUpdate()
    {
        if (!isOffline || NetService.forceOffline)
            return;

        switch (stateMachineGameState.currentState)
        {
            case GameState.Authenticated:
                {
                    if (mNetworkStateMachine.timeInCurrentState > 5)
                        mNetworkStateMachine.ChangeState(NetworkConnectionState.TestingReconnect);
                    break;
                }
        }
    }

    /// <summary>
    /// With a room active, play continues on a new loopback client. Otherwise the attempt is
    /// counted and a reconnect is scheduled for the next frame.
    /// </summary>
    void OnDisconnectedEnter()
    {
        if (isShuttingDown)
            return;

        if (NetService.inRoom)
        {
            GLog.Log(GLogCategory.Network, "Disconnected during gameplay, starting loopback client");

            // The room and the local player are taken before the service is replaced so they can
            // be carried over.
            var netRoom = NetService.room;
            var localNetPlayer = NetService.localClient;

            netService = new NetService(true);
            netService.netClient.OnDisconnected += () => mNetworkStateMachine.ChangeState(NetworkConnectionState.Disconnected);
            netService.netClient.OnDebugMessage += m => GLog.Log(GLogCategory.Network, m);
            netService.netClient.OnError += e => GLog.LogException(GLogCategory.Network, e);
            netService.netClient.Connect("127.0.0.1", 12000);

            // Swap players ids

            netRoom.playerData.Remove(localNetPlayer.playerId);
            // The local player is re-keyed under the loopback session id and made host, so
            // host-only logic keeps running for this client.
            localNetPlayer.playerId = netService.netClient.Session;
            netRoom.playerData.Add(localNetPlayer.playerId, localNetPlayer);
            NetService.room = netRoom;
            netService.SetRoomProperty(RoomProperty.Host, localNetPlayer.playerId);

            GLog.Log(GLogCategory.Network, "Room recovered using loopback");
        }
        else
        {
            reconnectAttempts++;
            BroadcastMessage(GameEvent.DisconnectedFromServer);
            ThreadedDelegate.ExecuteNextFrame(ConnectToServer);

            // Players waiting in matchmaking see the loading menu while the reconnect runs.
            if (stateMachineGameState.currentState == GameState.QueuedMatchmaking)
            {
                Menu.Display<Menu_Loading>();
            }
        }
    }
    /// <summary>
    /// Keeps retrying while the game state is still ConnectingToServer; testing missions never
    /// reconnect.
    /// </summary>
    void OnDisconnectedUpdate()
    {
        if (testingMission)
            return;
        
        switch (stateMachineGameState.currentState)
        {
            case GameState.ConnectingToServer:
                ConnectToServer();
                break;
        }
    }

    /// <summary>
    /// Losing focus inside a room schedules a disconnect after defocusDisconnectTimeout; regaining
    /// focus cancels every routine under that tag.
    /// </summary>
    void OnApplicationFocus(bool focused)
    {
		if (!focused && NetService.inRoom)
		{
			ThreadedDelegate.ExecuteDelayed(buildInfo.defocusDisconnectTimeout, DisconnectFromServer, "OnApplicationFocusTimeout", true);
        }
        else if (focused)
        {
          ThreadedDelegate.CancelAll("OnApplicationFocusTimeout");
        }
    }

    /// <summary>
    /// Probes the server with a separate TCP client while play continues offline. Success
    /// reconnects for real. Failure returns to Connected, whose update starts another probe after 5
    /// seconds.
    /// </summary>
    void OnTestingReconnectEnter()
    {
        var serverHostName = String.Empty;
		switch (IPv6Detection.Result)
		{
			case IPv6SupportType.IPv6:
				serverHostName = buildInfo.serverIPv6Address;
				break;
			default:
				serverHostName = buildInfo.serverIPv4Address;
				break;
		}

        reconnectClient = new ThreadedTcpClient()
        {
            GetSupportedAddressFamily = () => IPv6Detection.Result
        };
        reconnectClient.OnConnected += () =>
        {
            GLog.LogFormat(GLogCategory.Network, "Reconnect test success! Reconnecting to {0}:{1}", serverHostName, buildInfo.serverPort);
            // The disconnect callback is emptied before stopping, so the stop itself does not fire
            // the failure path.
            reconnectClient.OnDisconnected = () => { };
            reconnectClient.Stop();
            reconnectClient = null;
            reconnectAttempts = 0;
            ConnectToServer();
        };
        reconnectClient.OnDisconnected += () =>
        {
            GLog.LogFormat(GLogCategory.Network, "Reconnect test failed {0}:{1}", serverHostName, buildInfo.serverPort);
            reconnectClient.OnDisconnected = () => { };
            reconnectClient.Stop();
            reconnectClient = null;
            mNetworkStateMachine.ChangeState(NetworkConnectionState.Connected);
        };
        reconnectClient.Connect(serverHostName, Game.buildInfo.serverPort);
    }

    void OnTestingReconnectUpdate()
    {
        if (reconnectClient != null)
        {
            reconnectClient.Update();
        }
    }

    /// <summary>
    /// Drops the probe client whichever way this state is left.
    /// </summary>
    void OnTestingReconnectExit()
    {
        reconnectClient = null;
    }

    IRBClient reconnectClient;
	/// <summary>
	/// Turns raw network events into game messages or room changes; the parameter indexes used are
	/// fixed per event code.
	/// </summary>
	private void OnEventCallback(NetEventCode eventCode, object[] parameters)
	{
        GLog.LogFormat(GLogCategory.Network, "OnEventCallback {0}", eventCode);
		
		switch (eventCode)
		{

            case NetEventCode.LootDropped: {
                // parameters[1] carries the drop position and parameters[2] the item.
                var pos = ((SerializedVector3) parameters[1]).ToVector3();
                var item = (LootedItem) parameters[2];
                
                BroadcastMessage(GameEvent.OnLootDropped)
                    .SetData(pos)
                    .SetData(item);
                break;
            }

			// Only the host adjusts ReadyTimeout, adding the number of seconds in parameters[2].
			case NetEventCode.AwardReviveTime: {
				if (!isHost)
					break;

				var timeLeft = NetService.room.GetProperty<int>(RoomProperty.ReadyTimeout);
				timeLeft += (int) parameters[2];
				NetService.room.SetProperty(RoomProperty.ReadyTimeout, timeLeft);
				break;
			}

		}
	}

	/// <summary>
	/// Publishes this player's data and resets every per-mission flag before entering matchmaking,
	/// so values from a previous mission are not reused.
	/// </summary>
	private void OnJoinedQueue(GameMessage message)
	{
		var mid = NetService.localClient.playerId;
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.PlayerData, playerData);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.PlayerName, playerData.displayName);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.IsSetup, false);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.IsSpawned, false);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.IsLoaded, false);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.NeedsGameState, false);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.UnitDataId, -1);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.UnitSkinId, 0);
		NetService.Instance.SetPlayerProperty(mid, PlayerProperty.UnitLevel, 1);
		SwitchState(GameState.QueuedMatchmaking);
	}

	/// <summary>
	/// Only leaves matchmaking back to the menus when still in that state; the transition action
	/// then also leaves room, queue and group.
	/// </summary>
	private void OnLeftQueue(GameMessage message)
	{
		if (Instance.currentState == GameState.QueuedMatchmaking)
			SwitchState(GameState.Authenticated);
	}

	private void OnJoinedRoom(GameMessage message)
	{
		GLog.Log(GLogCategory.Network, "OnJoinedRoom");
		SwitchState(GameState.QueuedMatchmaking);
	}

	private void OnPlayerJoinedRoom (GameMessage message)
	{
		CheckBotsInMission();
	}

	/// <summary>
	/// Refreshes lobby listeners on any player property change, and recomputes party balance when a
	/// unit choice changes.
	/// </summary>
	private void OnPlayerPropertyChanged (GameMessage message)
	{
		var playerId = message.Get<Guid>();
		var property = message.Get<PlayerProperty>();

		// Outside a room there is no player table, so nothing is done.
		if (!NetService.inRoom)
			return;

		// The player id must exist in the room's player data or the indexer throws.
		var netData = NetService.room.playerData[playerId];
		BroadcastMessage(GameEvent.MultiplayerLobbyChanged)
			.SetData(NetService.room);

		switch (property)
		{
			// A human changing a unit lets the host re-pick bots so they don't duplicate that
			// choice; AutoPickBotCharacters returns at once on non-hosts.
			case PlayerProperty.UnitDataId:
			{
                // reattempt to auto-pick missing bot characters
                if (!netData.GetProperty<bool>(PlayerProperty.IsBot))
                    AutoPickBotCharacters();

				int countOfdps = 0;
				int countOftank = 0;
				int countOfhealer = 0;

				// A unit with several class flags counts toward each. Unknown unit ids, such as -1
				// before a pick, are skipped.
				foreach (var kvp in NetService.room.playerData)
				{
					var dataId = kvp.Value.GetProperty<int>(PlayerProperty.UnitDataId);
					if (dataModel.units.ContainsKey(dataId))
					{
						if (dataModel.units[dataId].classType.HasFlag(UnitClassType.Dps))
							countOfdps++;
						if (dataModel.units[dataId].classType.HasFlag(UnitClassType.Healer))
							countOfhealer++;
						if (dataModel.units[dataId].classType.HasFlag(UnitClassType.Tank))
							countOftank++;
					}
				}

				// Balanced needs at least one Dps, one Tank and one Healer. Example: Dps,
				// Dps/Healer and Tank picks are balanced.
				var isBalanced = countOfdps > 0
					&& countOftank > 0
					&& countOfhealer > 0;
				NetService.Instance.SetRoomProperty(RoomProperty.IsBalanced, isBalanced);
				break;
			}
		}
	}

	/// <summary>
	/// Reacts to room property changes, after telling lobby listeners the room changed.
	/// </summary>
	private void OnRoomPropertyChanged (GameMessage message)
	{
		var property = message.Get<RoomProperty>();
		var value = message.Get<object>();

		BroadcastMessage(GameEvent.MultiplayerLobbyChanged)
			.SetData(NetService.room);

		switch (property)
		{
			// Non-hosts follow the host's state, which GameStateMachineChanged publishes. The host
			// ignores its own echo.
			case RoomProperty.GameState: {
				if (!isHost)
					SwitchState((GameState)(int) value);
				break;
			}
			// A host change while the mission is still generating abandons the mission; at any
			// other time the network views migrate to the new host.
			case RoomProperty.Host: {

				if (currentState == GameState.MissionGenerating)
				{
					SwitchState(GameState.LostRoomConnectionContinuing);
				}
				else
				{
					NetView.MigrateHost(
					NetService.room.GetProperty<Guid>(RoomProperty.Host),
					netService.netClient is LoopbackClient);
				}

				break;
			}
            // Each client adds the room's soft-currency award to its own balance.
            case RoomProperty.SoftCurrencyAward:
			{
				BroadcastMessage(GameEvent.AddCurrency)
                    .SetData(CurrencyType.Currency1)
                    .SetData(NetService.room.GetProperty<int>(RoomProperty.SoftCurrencyAward));
                break;
			}
		}
	}

    #endregion

    #region Preferences
    /// <summary>
    /// Lazily loads preferences from PlayerPrefs JSON. If nothing valid is stored, defaults are
    /// created with the detected language. Either way PreferencesUpdated is broadcast once.
    /// </summary>
    public static GamePreferences preferences
    {
        get 
        {
            if (mPreferences == null)
            {
                try
                {
                    // An empty stored string deserializes to null and a malformed one throws; both
                    // fall through to the defaults below.
                    mPreferences = JsonConvert.DeserializeObject<GamePreferences>(PlayerPrefs.GetString(PREF_STORAGE, string.Empty));
                    if (mPreferences != null)
                    {
                        LocalizationSetter.SetLanguage((Localization.Languages) mPreferences.language);
                        BroadcastMessage(GameEvent.PreferencesUpdated);
                        return mPreferences;
                    }
                }
                catch (Exception e)
                {
                	GLog.LogException(GLogCategory.Game, e);
                }

                mPreferences = new GamePreferences();
                LocalizationSetter.DetermineLanguage();
                mPreferences.language = (int) LocalizationSetter.Instance.language;
                BroadcastMessage(GameEvent.PreferencesUpdated);
            }

            return mPreferences;
        }
    }
    #endregion

    #region Save/Load
    static GamePreferences mPreferences;

    /// <summary>
    /// Save file path per device identifier under the persistent data folder; deviceIdentifier must
    /// be set before it is used.
    /// </summary>
    static string mSaveLocation
    {
        get
        {
            return Application.persistentDataPath + "/" + deviceIdentifier + "/game.dat";
        }
    }

    /// <summary>
    /// Replaces the account with a fresh default, deleting the old file, and forces a save even
    /// without a display name.
    /// </summary>
    public static void ResetGame()
    {
        playerData = GenerateNewGame();
        SaveGame(true);
    }

    /// <summary>
    /// Switches state to menus or mission loading and then loads the scene after unused assets are
    /// unloaded. It always returns true.
    /// </summary>
    public static bool LoadMission(string sceneName)
    {
        if (sceneName == Instance.menuScene)
        {
            if (NetService.inRoom)
                NetService.Instance.LeaveRoom();
            SwitchState(GameState.MenusLoading);
        }
        else
        {
            SwitchState(GameState.MissionLoading);
        }

        // check if scene already loaded or already loading
        if (!AssetLoader.IsLevelLoading(sceneName))
        {
            // covers clean scean switching
            Recycler.Clear();
            // The scene load waits until the asset unload completes, then starts once. If the
            // scene is already loading, only the state switch happens.
            var cleanupOp = Resources.UnloadUnusedAssets();
            GLog.Log(GLogCategory.Game, "Cleaning resources");
            ThreadedDelegate.ExecuteUpdateLoop(() =>
            {
                if (cleanupOp.isDone)
                {
                    GLog.LogFormat(GLogCategory.Game, "Cleaning complete. Loading level {0}", sceneName);
                    AssetLoader.LoadLevel(sceneName, null);
                    return false;
                }
                return true;
            });
        }

        return true;
    }

    /// <summary>
    /// Online, the server is asked for player data, which arrives later through
    /// OnPlayerDataUpdated. Offline, or if the request throws, the local file is loaded instead.
    /// </summary>
    public static bool LoadGame()
    {
        if (testingMission)
            return false;

        // Cleared first so GameStateUpdateAuthenticate waits until fresh data arrives.
        playerData = null;
        try
        {
            if (!isOffline)
            {
                NetService.Instance.RefreshPlayerData();
            }
            else
            {
                playerData = LoadLocalData();
            }
        }
        catch (Exception e)
        {
            Console.LogException(e);
            playerData = LoadLocalData();
        }

        return true;
    }

    /// <summary>
    /// Stamps, versions and writes the player data to disk, and schedules a server upload when
    /// online. Returns false without saving for testing missions, missing data, or an account
    /// without a display name unless force is set.
    /// </summary>
    public static bool SaveGame(bool force = false)
    {
        if (testingMission || playerData == null)
            return false;

        if (String.IsNullOrEmpty(playerData.displayName) && !force)
            return false;

        playerData.lastModified = utcNow;
        // Every successful save raises the version, which OnPlayerDataUpdated compares against
        // incoming server copies.
        playerData.version++;

        var path = mSaveLocation;
        // During shutdown the write runs synchronously, so it is finished before the process
        // exits; otherwise it runs on a worker thread.
        if (isShuttingDown)
        {
            SaveGameInternal(path);
        }
        else
        {
            ThreadedDelegate.ExecuteOnThread(() =>
            {
                SaveGameInternal(path);
            });
        }

        // Uploads are debounced: a save within the pending 1 second restarts the timer. A burst of
        // saves therefore sends one upload with the latest data, while shutdown sends immediately.
        if (!isOffline)
        {
            if (isShuttingDown)
            {
                NetService.Instance.EditPlayerData(playerData);
            }
            else if (queuedSave != null)
            {
                queuedSave.Restart();
            }
            else
            {
                queuedSave = ThreadedDelegate.ExecuteDelayed(1f, () =>
                {
                    NetService.Instance.EditPlayerData(playerData);
                    queuedSave = null;
                });
            }
        }

        return true;
    }

    /// <summary>
    /// Pending delayed upload, or null when none is waiting.
    /// </summary>
    [NonSerialized]
    static ThreadedDelegate.CancelableRoutine queuedSave = null;

    public static PlayerData playerData;
    /// <summary>
    /// Reads the encrypted JSON save, falls back to the older binary format when JSON fails, and
    /// generates a new account when no file exists or reading throws; the result is always
    /// verified.
    /// </summary>
    public static PlayerData LoadLocalData()
    {
        GLog.Log(GLogCategory.Game, "Loading local playerData");

        PlayerData newData = null;
        try
        {
            if (System.IO.File.Exists(mSaveLocation))
            {
                try
                {
                    // The file is decrypted before being parsed as UTF-8 JSON with the data
                    // model's serializer settings.
                    var bytes = System.IO.File.ReadAllBytes(mSaveLocation);
                    bytes = Crypto.Decrypt(bytes);

                    newData = JsonConvert.DeserializeObject<PlayerData>(System.Text.Encoding.UTF8.GetString(bytes), GameDataModel.jsonSettings);
                }
                catch
                {
                	// <= v1.2 Conversion code
                	GLog.LogError(GLogCategory.Game, "Unable to load local PlayerData as JSON, trying <= v1.2 method");
                    newData = ProtoSerializer.LoadObjectFromPath<PlayerData>(mSaveLocation, true);
                    GLog.Log(GLogCategory.Game, "Converted PlayerData from pre <= v1.2 method");
                }
            }
            else
            {
                // A missing file means a fresh account.
                newData = GenerateNewGame();
            }
        }
        catch (Exception e)
        {
            Console.LogException(e);
            newData = GenerateNewGame();
        }

        VerifySaveGame(newData);

        return newData;
    }

    /// <summary>
    /// Deletes any existing save file, so calling this discards the stored account, then creates
    /// the default account for this device.
    /// </summary>
    static PlayerData GenerateNewGame()
    {
        GLog.Log(GLogCategory.Game, "Generating new game");
        if (System.IO.File.Exists(mSaveLocation))
            System.IO.File.Delete(mSaveLocation);

        PlayerData newPlayer = PlayerData.GenerateDefaultAccount();
        newPlayer.devices.Add(deviceIdentifier);

        VerifySaveGame(newPlayer);

        return newPlayer;
    }

    /// <summary>
    /// Repairs a PlayerData in place, or the current playerData when none is passed. In order it
    /// removes party-aura-slot items that aren't LootedPartyAura, party auras with no charges left,
    /// and all Crewmate-slot items. The first removal must come before the second, whose cast would
    /// otherwise yield null. After that, every non-NPC unit gets a record, skins and equipment are
    /// checked, and logins, devices, language and client version are refreshed.
    /// </summary>
    static void VerifySaveGame(PlayerData newData = null)
    {
    	GLog.LogFormat(GLogCategory.Game, "Verifying PlayerData {0}", newData);
        // in order to use the current playerData because the device loses network connection mid-game
        if (newData == null && playerData != null)
        {
            newData = playerData;
    		GLog.LogFormat(GLogCategory.Game, "Verifying stored PlayerData {0}", newData);
        }
        else if (newData == null)
        {
    		GLog.LogWarning(GLogCategory.Game, "No PlayerData to verify");
            return;
        }

        // party auras that aren't stored as party auras are destroyed
        newData.inventory.RemoveAll(q => q.Value.slotType == EquipmentSlotType.PartyAura && !(q.Value is LootedPartyAura));

        // empty party auras can be destroyed
        newData.inventory.RemoveAll(q => q.Value.slotType == EquipmentSlotType.PartyAura && !((q.Value as LootedPartyAura).charges > 0));

        // cabin boys destroyed
        newData.inventory.RemoveAll(q => q.Value.slotType == EquipmentSlotType.Crewmate);

        // Verify that no units are broken
        foreach (var unit in Game.dataModel.units)
        {
            // NPC units are never given player records.
            if (unit.Value.npc)
                continue;
            var unitData = unit.Value;
            PlayerUnitData playerUnit = null;
            // A missing unit record is created at level 1 with the XP for level 1, hired when the
            // unit is hired by default.
            if (!newData.units.TryGetValue(unit.Key, out playerUnit))
            {
                playerUnit = new PlayerUnitData
                {
                    level = 1,
                    hired =	unitData.hiredByDefault,
                    unitId = unit.Key,
                    experience = StatFunctions.GetXPForLevel(1, dataModel.globals)
                };
                newData.units.Add(unit.Key, playerUnit);
            }

            // Default-hired units are always forced to hired, and their level is recomputed from
            // stored XP.
            if (unitData.hiredByDefault)
            {
                playerUnit.hired = true;
                playerUnit.level = StatFunctions.GetLevelFromXP(newData.units[unit.Key].experience, dataModel.globals);
            }

            // unit data verification
            if (unitData.skins.Count == 0)
            {
    			GLog.LogErrorFormat(GLogCategory.Game, "This unit has no skins {0}", unitData);
                // A unit with no skins still gets skin id 0 unlocked; otherwise its first skin is
                // always unlocked.
                playerUnit.unlockedSkins.Add(0);
            }
            else if (!playerUnit.unlockedSkins.Contains(unitData.skins[0].id))
            {
                playerUnit.unlockedSkins.Add(unitData.skins [0].id);
            }
            // Removes duplicate skin ids left by earlier repairs.
            playerUnit.unlockedSkins = playerUnit.unlockedSkins.Distinct().ToList();

            playerUnit.unitId = unit.Key;
            // Walks backwards so RemoveAt does not skip the next entry.
            for (int i = playerUnit.items.Count - 1; i >= 0; i--)
            {
                var remove = false;
                LootedItem item = null;
                if (!newData.inventory.TryGetValue(playerUnit.items[i], out item))
                {
                    remove = true;
                }
                else
                {
                    // An equipped item is stripped when it is missing from the inventory, above
                    // the unit's level, or not allowed for the unit's class. Stripped items that
                    // still exist are marked unequipped.
                    if (item.level > playerUnit.level)
                        remove = true;

                    if (!item.allowedClasses.HasFlag(unitData.classType))
                        remove = true;
                }

                if (remove)
                {
                    playerUnit.items.RemoveAt(i);
                    if (item != null)
                    {
                        item.equippedUnit = -1;
                        item.equippedSlot = -1;
                    }
                }
            }
        }

        if (!newData.devices.Contains(deviceIdentifier))
            newData.devices.Add(deviceIdentifier);

        // Experimental account upgrades here
        PerformAccountUpgrade(newData, newData.clientVersion, Game.buildInfo.versionNumber);

        // Expired timed unlocks are processed, and logins older than 30 days are dropped, keeping
        // the daily streak window small.
        newData.CheckTimedUnlocks(utcNow);

        newData.latestLogins.RemoveAll(q => (utcNow - q).TotalDays > 30);
        
        // Adds the push notification id once it is known.
        string pushUserId = PushNotificationManager.NotificationUserId;
        if (!string.IsNullOrEmpty(pushUserId) && !newData.pushNotificationIdentifiers.Contains(pushUserId))
        {
        	newData.pushNotificationIdentifiers.Add(pushUserId);
        }

        newData.currentLanguage = Localization.currentLanguage.ToString();
        newData.clientVersion = Game.buildInfo.versionNumber;

        // DEBUG give everything to demo builds
        if (buildInfo.isDemoBuild && newData.inventory.Count == 0)
        {
        	// Demo builds with an empty inventory are seeded through messages, so the currency and
        	// items appear on a later queue pass.
        	BroadcastMessage(GameEvent.AddCurrency, CurrencyType.Currency1, 1000000);
        	BroadcastMessage(GameEvent.AddCurrency, CurrencyType.Currency3, 1000000);
            for (int i = 0; i < 50; i++)
            {
                var table = dataModel.lootTables[UnityEngine.Random.Range(0, dataModel.lootTables.Count)];
                var selectedData = table.ChooseRandomItem(dataModel.gameMetaData);
                if (selectedData != null)
                {
                    var item = selectedData.CreateLootedItem(dataModel.gameMetaData);
                    if (item != null)
                    {
                        BroadcastMessage(GameEvent.ItemAquired).SetData(item);
                    }
                }
            }
        }

        GLog.Log(GLogCategory.Game, "PlayerData verified");
    }

    static void PerformAccountUpgrade(PlayerData newdata, string oldVersion, string newVersion)
    {
    }

    /// <summary>
    /// Creates the folder if needed and writes the data either as indented plain JSON or as
    /// encrypted compact JSON. Errors are logged and swallowed, so a failed write leaves the old
    /// file.
    /// </summary>
    static void SaveGameInternal(string saveLocation, bool rawJson = false)
    {
        try
        {
            var info = new System.IO.FileInfo(saveLocation);
            if (!info.Directory.Exists)
            {
                System.IO.Directory.CreateDirectory(info.Directory.FullName);
            }

            // Serializes the static playerData at write time rather than at the moment SaveGame
            // was called, so a threaded write saves whatever is current then.
            var storedData = JsonConvert.SerializeObject(playerData, rawJson ? Newtonsoft.Json.Formatting.Indented : Newtonsoft.Json.Formatting.None, GameDataModel.jsonSettings);

            if (rawJson)
            {
                System.IO.File.WriteAllText(saveLocation, storedData);
            }
            else
            {
                var serializedData = System.Text.Encoding.UTF8.GetBytes(storedData);
                System.IO.File.WriteAllBytes(saveLocation, Crypto.Encrypt(serializedData));
            }
        }
        catch (Exception e)
        {
            GLog.LogException(e);
        }
    }

    /// <summary>
    /// Lowercase hex MD5 of the input's bytes in the platform default encoding: always 32
    /// characters. An empty input throws.
    /// </summary>
    static string getMd5Hash(string input)
    {
        if (input == string.Empty)
            throw new Exception("Invalid Md5 hash input");

        System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }

    /// <summary>
    /// Returns a stable per-install identifier. A cached value is reused; otherwise one is derived
    /// from Android device APIs or a random GUID, hashed, and cached.
    /// </summary>
    static string GenerateDeviceUniqueIdentifier(bool oldBehavior)
    {
        var uniqueId = PlayerPrefs.GetString(UNIQUE_STORAGE, string.Empty);

        if (!String.IsNullOrEmpty(uniqueId))
            return uniqueId;

        try
        {
            // These Java calls only succeed on Android. Anywhere they throw, the outer catch falls
            // back to a random GUID.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
            string Context_TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");
            AndroidJavaObject phoneObject = currentActivity.Call<AndroidJavaObject>("getSystemService", Context_TELEPHONY_SERVICE);

            bool failed = false;
            try
            {
                uniqueId = phoneObject.Call<string>("getDeviceId");
            }
            catch (Exception)
            {
                failed = true;
            }

            if (uniqueId == null)
                uniqueId = string.Empty;

            // With oldBehavior false, the secure-settings id is used only when the telephony call
            // threw. With it true, it is used only when that call succeeded but returned an empty
            // value.
            if ((failed && !oldBehavior) || (!failed && uniqueId == string.Empty && oldBehavior))
            {
                // If the phone doesn't have an imei ID, default to the android device ID...
                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                string ANDROID_ID = secure.GetStatic<string>("ANDROID_ID");
                AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
                uniqueId = secure.CallStatic<string>("getString", contentResolver, ANDROID_ID);
                if (uniqueId == null)
                    uniqueId = string.Empty;
            }

            // When still empty, the network interface address file is tried, with a random GUID if
            // reading it fails. Colons are stripped from whatever is used.
            if (uniqueId == string.Empty)
            {
                var identifier = "00000000000000000000000000000000";
                try
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader("/sys/class/net/wlan0/address");
                    identifier = reader.ReadLine();
                    reader.Close();
                }
                catch (Exception e)
                {
                	GLog.LogException(GLogCategory.Game, e);
                    identifier = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
                }

                uniqueId = identifier.Replace(":", string.Empty);
            }
        }
        catch (Exception e)
        {
        	GLog.LogException(GLogCategory.Game, e);
            uniqueId = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
        }
        // Hashing makes every path produce the same 32-character format before it is cached under
        // UNIQUE_STORAGE.
        uniqueId = getMd5Hash(uniqueId);

        PlayerPrefs.SetString(UNIQUE_STORAGE, uniqueId);

        return uniqueId;
	}
	#endregion

	#region Game Logic
	/// <summary>
	/// Elapsed time since ResetScoring set startTime.
	/// </summary>
	public static TimeSpan levelTime { get { return utcNow - startTime; } }
	static int totalDamageDealt { get; set; }
	static int enemiesKilled { get; set; }
	static int cratesCollected { get; set; }
	static DateTime startTime { get; set; }

	void ResetScoring()
	{
		startTime = utcNow;
    }

    /// <summary>
    /// Called on entering GameplayActive: resets the clock and, on the host, generates the mission
    /// loot.
    /// </summary>
    void StartScoring()
    {
        ResetScoring();
        GenerateMissionLoot();
    }

    /// <summary>
    /// Host-only: picks at least minimumItemsPerMission items from loot tables of enemies this
    /// level can spawn, weighted by how many each spawner can produce, and publishes them as the
    /// room's MissionLoot.
    /// </summary>
    void GenerateMissionLoot()
	{
		if (!isHost)
			return;
		
		var levelSpawns = LevelUnitSpawner.allSpawners;

        if (levelSpawns.Count == 0)
            return;

		var weightMap = new Dictionary<int, int>();
        var excludeClasses = new List<int>();

		for (int i = 0; i < levelSpawns.Count; i++)
		{
			for (int j = 0; j < levelSpawns[i].unitsToSpawn.Length; j++)
			{
				int unitId = levelSpawns[i].unitsToSpawn[j].unitId;
				// Units without loot tables never enter the weight map.
				if (dataModel.units[unitId].lootTables.Count == 0)
					continue;

				//If unit doesn't already exist in weight map
				if(!weightMap.ContainsKey(unitId))
				{
					weightMap.Add(unitId, 0);
				}

				//Append the max count to the weight map
				weightMap[unitId] += Mathf.Max(levelSpawns[i].maxTotalSpawned, levelSpawns[i].concurrentSpawned);

                // A unit's weight adds up across spawners. Example: two spawners with unit 7, one
                // with max 10 and concurrent 3, the other with max 2 and concurrent 4, give 10 + 4
                // = 14.
                var unitClass = dataModel.units[unitId].classType;
                if (unitClass.HasFlag(UnitClassType.Boss) || unitClass.HasFlag(UnitClassType.Miniboss))
                {
                    excludeClasses.Add(unitId);
                }
            }
		}

		// No eligible units means no loot at all.
		if (weightMap.Count == 0)
			return;

		//Select random units until we have enough loot for the mission
		var lootTables = new List<LootedItem>();
		// Retries for null item picks; reset after 100 so the loop cannot spin forever.
		int spin = 0;
		for (int i = 0; i < dataModel.globals.minimumItemsPerMission; i++)
		{
			int unitId = WeightedRandomization.Choose(weightMap);
			var unitData = dataModel.units[unitId];
			LootTable table = null;
			if (unitData.lootTables.Count > 0)
			{
				var randomLootTable = unitData.lootTables[ UnityEngine.Random.Range(0, unitData.lootTables.Count) ];
				dataModel.lootTables.TryGetValue(randomLootTable, out table);
			}

			// A unit whose chosen table id is not found is removed from the map and the slot
			// retried. When no units remain, generation stops without publishing.
			if (table == null)
			{
				// Remove and try again.
				weightMap.Remove(unitId);
				i--;
				if (weightMap.Count == 0)
					return;
			}
			else
			{
                var item = table.ChooseRandomItem(unitData.classType, dataModel.gameMetaData);
                // A null item retries the same slot up to about 100 times. After that, spin resets
                // and the slot is left empty, so fewer items than the minimum may be produced.
                if (item == null)
                {
                    // Prevent an infinite tail. Happens when all table items are too low of a level requirement.
                    if (spin > 100)
                    {
                        spin = 0;
                    }
                    else
                    {
                        spin++;
                        i--;
                    }
                    continue;
                }
					
                // Item level is the average starting level plus a random offset; the integer
                // Random.Range excludes its upper bound, so the offset is -2 to 1, and the result
                // is never below 1.
                var looted = item.CreateLootedItem(
                    unitData.classType, 
                    Mathf.Max(1, GameUnit.averageStartingLevel + UnityEngine.Random.Range(-2, 2)), 
                    dataModel.gameMetaData);

                looted.sourceLootItemId = item.id;
                looted.sourceLootTable = table.id;
                lootTables.Add(looted);
            }
        }

		// The whole list is published in one room property so every client receives the same loot.
		NetService.Instance.SetRoomProperty(RoomProperty.MissionLoot, lootTables);
        for (int i = 0; i < lootTables.Count; i++)
        {
            BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.ItemGenerated)
                .SetData(lootTables[i]);
        }
	}
	/// <summary>
	/// Host-side kill scoring: when a player unit kills another unit, the kill is counted by class
	/// in the room's ClassKilled property, and the kill's XP is added to the room's XPAward.
	/// </summary>
	void CalculateScoring(GameUnit killer, GameUnit killed)
	{
		if (killer == killed || killer == null)
			return;

		// Self-kills, unknown killers, non-player killers and non-hosts are ignored, so each kill
		// is scored once by the host.
		if (GameUnit.playerUnits.Contains(killer) && isHost)
		{
			var roomClassId = NetService.room.GetProperty<Dictionary<UnitClassType, int>>(RoomProperty.ClassKilled);
			if (roomClassId == null)
				roomClassId = new Dictionary<UnitClassType, int>();

			if (!roomClassId.ContainsKey(killed.data.classType))
				roomClassId.Add(killed.data.classType, 0);
			roomClassId[killed.data.classType]++;
			NetService.Instance.SetRoomProperty(RoomProperty.ClassKilled, roomClassId);

			// Kills that give no XP leave XPAward unchanged. Example: an award of 40 and a 15 XP
			// kill set it to 55.
			int changedAmount = StatFunctions.GetXPForKill(killed.data.classType, dataModel.globals);
			if (changedAmount > 0)
			{
				changedAmount += NetService.room.GetProperty<int>(RoomProperty.XPAward);
				NetService.Instance.SetRoomProperty(RoomProperty.XPAward, changedAmount);
			}
		}
	}
	#endregion

	#region GameState
	/// <summary>
	/// Main game-flow state machine, built in InitializeStateMachines and ticked from Update.
	/// </summary>
	public StateMachine<GameState> stateMachineGameState;
	public static bool testingMission;
	public GameState currentState { get { return stateMachineGameState.currentState; } }
	public bool inTutorial { get; private set; }
	/// <summary>
	/// Always changes state on the singleton. In testing missions, network and menu states are
	/// skipped, and CharacterSelect is replaced by GameplayActive.
	/// </summary>
	public static void SwitchState(GameState state)
	{
		if (testingMission)
		{
			switch (state)
			{
				case GameState.ConnectingToServer:
				case GameState.MenusLoading:
				case GameState.Authenticated:
				case GameState.QueuedMatchmaking:
				case GameState.MissionLoading:
					return;
				case GameState.CharacterSelect:
					state = GameState.GameplayActive;
					break;
				default:
					break;
			}
		}

		Instance.stateMachineGameState.ChangeState(state);
	}

    /// <summary>
    /// Registers enter, update, exit and transition actions per state. The normal flow is Booting,
    /// ConnectingToServer, RequestDeviceToken, Authenticating, MenusLoading, Authenticated,
    /// QueuedMatchmaking, MissionLoading, MissionGenerating, CharacterSelect, IntroSequence,
    /// GameplayActive, and then a mission-ended state. Transition actions run only for the exact
    /// pair they are registered on.
    /// </summary>
    void InitializeStateMachines()
    {
        stateMachineGameState = new StateMachine<GameState>(unchecked((GameState)(-1)), (a, b) => a == b, x => (int)x)
        .OnVerboseLog(m => { })
        .OnException(e => GLog.LogException(GLogCategory.Menu, e))
        .OnStateChanged(GameStateMachineChanged)

        .AddStateEnterAction(GameState.Booting, GameStateEnterBooting)
        .AddStateEnterAction(GameState.Booting, ShowLoadingScreen)
        .AddStateUpdateAction(GameState.Booting, GameStateUpdateBooting)

        .AddStateEnterAction(GameState.ConnectingToServer, GameStateEnterConnectingToServer)
        .AddStateUpdateAction(GameState.ConnectingToServer, GameStateUpdateConnectingToServer)

        .AddStateEnterAction(GameState.RequestDeviceToken, GameStateEnterVerifyDevice)
        .AddStateEnterAction(GameState.RequestDeviceToken, ShowLoadingScreen)
        .AddStateUpdateAction(GameState.RequestDeviceToken, GameStateUpdateVerifyDevice)
        .AllowSelfTransitions(GameState.RequestDeviceToken)

        .AddStateEnterAction(GameState.Authenticating, GameStateEnterAuthenticate)
        .AddStateEnterAction(GameState.Authenticating, ShowLoadingScreen)
        .AddStateUpdateAction(GameState.Authenticating, GameStateUpdateAuthenticate)
        .AddStateTransition(GameState.Authenticating, GameState.MenusLoading, GameStateTransitionAuthenticateToMenusLoading)
        .AllowSelfTransitions(GameState.Authenticating)

        .AddStateEnterAction(GameState.MenusLoading, GameStateEnterMenusLoading)
        .AddStateUpdateAction(GameState.MenusLoading, GameStateUpdateMenusLoading)
        .AddStateEnterAction(GameState.MenusLoading, ShowLoadingScreen)

        .AddStateEnterAction(GameState.Authenticated, GameStateEnterMenus)

        .AddStateEnterAction(GameState.QueuedMatchmaking, GameStateEnterMatchmaking)
        .AddStateUpdateAction(GameState.QueuedMatchmaking, GameStateUpdateMatchmaking)
        .AddStateTransition(GameState.QueuedMatchmaking, GameState.Authenticated, GameStateTransitionMatchmakingToMenus)

        .AddStateEnterAction(GameState.MissionLoading, GameStateEnterLoadingMission)
        .AddStateUpdateAction(GameState.MissionLoading, GameStateUpdateLoadingMission)

        .AddStateEnterAction(GameState.MissionGenerating, GameStateEnterMissionGenerating)
        .AddStateUpdateAction(GameState.MissionGenerating, GameStateUpdateMissionGenerating)

        .AddStateEnterAction(GameState.CharacterSelect, GameStateEnterWaitingForPlayersReady)
        .AddStateUpdateAction(GameState.CharacterSelect, GameStateUpdateWaitingForPlayersReady)

        .AddStateEnterAction(GameState.IntroSequence, GameStateEnterPlayingIntro)
        .AddStateUpdateAction(GameState.IntroSequence, GameStateUpdatePlayingIntro)

        .AddStateEnterAction(GameState.GameplayActive, GameStateEnterMissionRunning)
        .AddStateUpdateAction(GameState.GameplayActive, GameStateUpdateMissionRunning)
        .AddStateTransition(GameState.GameplayActive, GameState.MenusLoading, GameStateTransitionMissionRunningToMenusLoading)

        .AddStateEnterAction(GameState.LostRoomConnection, (state) => GameStateEnterMissionEnded(state))

        .AddStateEnterAction(GameState.MissionLost, (state) => GameStateEnterMissionEnded(state))

        .AddStateEnterAction(GameState.MissionWon, (state) => GameStateEnterMissionEnded(state))

        .AddStateEnterAction(GameState.LostRoomConnectionContinuing, (state) => GameStateEnterMissionEnded(state))
        ;
    }

    /// <summary>
    /// On every state change, listeners are told. The host also mirrors the state into the room so
    /// other clients follow it through OnRoomPropertyChanged.
    /// </summary>
    void GameStateMachineChanged(GameState state)
    {
        BroadcastMessage(GameEvent.GameStateChanged)
            .SetData(state);
        if (isHost && NetService.inRoom)
        {
            NetService.Instance.SetRoomProperty(RoomProperty.GameState, state);
        }
    }

    /// <summary>
    /// One-time startup: persistence across scenes, the device id, core subsystems, build info,
    /// screen and input setup, the message pump, IAP, networking, analytics and social services.
    /// </summary>
    void GameStateEnterBooting()
    {
        // Need to have this initialized before accessing NetService
        DontDestroyOnLoad(mGameObject);
        Application.logMessageReceived += Console.HandleLog;
        deviceIdentifier = GenerateDeviceUniqueIdentifier(false);

        ClassTypeHelper.Init();
        TypeModelSerializer.SetSerializer(new Serializer());
        ThreadedDelegate.Init();
        DOTween.Init(true, true, LogBehaviour.Verbose);

        spriteMap = Resources.Load<SpriteMap>("SpriteMap");
        var localizationSetter = Instantiate<GameObject>(Resources.Load<GameObject>("Localization/LocalizationSetter"));
        localizationSetter.transform.SetParent(mTransform);

        var buildinfoText = Resources.Load<TextAsset>("BuildInfo");
        var buildinfos = JsonConvert.DeserializeObject<BuildInfo[]>(buildinfoText.text);
        // The enum value is used as the array index, so buildInfoType must match the resource's
        // order.
        buildInfo = buildinfos[(int)buildInfoType];

        // Running in background keeps OnGamePaused and OnGameUnpaused from changing time scale.
        Application.runInBackground = true;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;

        var inControlManager = Instantiate <GameObject> (AssetLoader.Load <GameObject> ("Miscellaneous/InControlManager"));
        inControlManager.transform.SetParent(mTransform);

        var eventSystem = Instantiate <GameObject> (AssetLoader.Load <GameObject> ("Miscellaneous/EventSystemMobile"));
        eventSystem.transform.SetParent(mTransform);

        SetupShaderDefines();
        Time.timeScale = 1;

        mGameObject.AddComponent<AssetLoader>();
        mGameObject.AddComponent<ExceptionHandler>();
        // Messages broadcast before this point stay queued and are delivered once the coroutine
        // starts.
        StartCoroutine(MessageQueueRealtimeUpdate());

        // IAP and its purchase handlers are set up before networking starts.
        InitializeIAP();
        InitializeNetworking();
        ChatFilter.Initialize();
        AchievementManager.Init();
        LeaderboardManager.Init();
        PushNotificationManager.Init();

        // Analytics initialization is queued; its success action queues StartSession, so the
        // session starts only after setup succeeded.
        analytics = new GoogleAnalyticsProvider();
        BroadcastMessage(GameEvent.AnalyticsEvent)
            .SetData(AnalyticsEvent.Initialize)
            .SetData(Game.buildInfo.googleAnalyticsAPIKey)
            .SetData(Application.productName)
            .SetData(Application.version)
            .SetData(deviceIdentifier)
            .SetData(true)
            .OnSuccess(() =>
            {
                BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.StartSession);
            });

        // Applies the stored preferences to the mixer and frame rate once the pump runs.
        BroadcastMessage(GameEvent.PreferencesUpdated);

        SocialManager.Init();
    }

    /// <summary>
    /// Booting lasts a little over 1 second before connecting.
    /// </summary>
    void GameStateUpdateBooting()
    {
        if (stateMachineGameState.timeInCurrentState > 1)
        {
            SwitchState(GameState.ConnectingToServer);
        }
    }

    void GameStateEnterConnectingToServer()
    {
        BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.ConnectingToServer);
    }

    /// <summary>
    /// Waits for the network machine to reach Connected. Testing missions never leave this state
    /// through this path.
    /// </summary>
    void GameStateUpdateConnectingToServer()
    {
        if (testingMission)
            return;

        if (mNetworkStateMachine.currentState == NetworkConnectionState.Connected)
        {
            SwitchState(GameState.RequestDeviceToken);
        }
    }

    /// <summary>
    /// Clears the token, then asks the server to verify the device; the state token is expected to
    /// be filled with the returned string.
    /// </summary>
    void GameStateEnterVerifyDevice()
    {
        stateMachineGameState.SetStateToken(GameState.RequestDeviceToken, string.Empty);
        NetService.Instance.GetUniqueIdentifier(deviceIdentifier);
    }
    /// <summary>
    /// A non-empty token moves on to authentication. After 10 seconds without one, the connection
    /// is restarted.
    /// </summary>
    void GameStateUpdateVerifyDevice()
    {
        if (!string.IsNullOrEmpty((string) stateMachineGameState.GetStateToken(GameState.RequestDeviceToken)))
        {
            SwitchState(GameState.Authenticating);
        }
        else if (stateMachineGameState.timeInCurrentState > 10)
        {
            GLog.Log(GLogCategory.Menu, "Possible verify device timeout");
            SwitchState(GameState.ConnectingToServer);
            DisconnectFromServer();
            ConnectToServer();
        }
    }

    /// <summary>
    /// Sends the device token and counts attempts in the Authenticating state token: 0 on the first
    /// entry, plus 1 on each self re-entry.
    /// </summary>
    void GameStateEnterAuthenticate()
    {
        var token = (string) stateMachineGameState.GetStateToken(GameState.RequestDeviceToken);
        NetService.Instance.Authenicate_Device(token, deviceIdentifier);

        var retryCount = stateMachineGameState.GetStateToken(GameState.Authenticating);
        if (retryCount == null)
        {
            stateMachineGameState.SetStateToken(GameState.Authenticating, 0);
        }
        else
        {
            stateMachineGameState.SetStateToken(GameState.Authenticating, 1 + (int)retryCount);
        }
    }
    /// <summary>
    /// Waits for playerData, which arrives through OnPlayerDataUpdated, then moves to menus.
    /// </summary>
    void GameStateUpdateAuthenticate()
    {
        if (playerData != null)
        {
            dataModel.ReloadRndItemStoreItem();
            SwitchState(GameState.MenusLoading);
        }
        else if (stateMachineGameState.timeInCurrentState > 5)
        {
            // Example: with maxConnectionRetries 3, entries count 0 to 4. At 4, after another 5
            // seconds, the count is reset and the connection restarted; below that, authentication
            // is simply sent again.
            var retryCount = (int) stateMachineGameState.GetStateToken(GameState.Authenticating);
            if (retryCount > buildInfo.maxConnectionRetries)
            {
                stateMachineGameState.SetStateToken(GameState.Authenticating, 0);

                GLog.Log(GLogCategory.Network, "Authentication failed, reconnecting to the server");
                DisconnectFromServer();
                ConnectToServer();
            }
            else
            {
                GLog.Log(GLogCategory.Network, "Possible authentication timeout");
                SwitchState(GameState.Authenticating);
            }
        }
    }

    /// <summary>
    /// Runs only on the Authenticating to MenusLoading transition. It verifies the data and records
    /// this login before broadcasting Authenticated, which OnAuthenticated relies on when it counts
    /// today's logins.
    /// </summary>
    void GameStateTransitionAuthenticateToMenusLoading()
    {
        NetService.Instance.GetFriendsList();
        VerifySaveGame();
        playerData.latestLogins.Add(utcNow);
        BroadcastMessage(GameEvent.Authenticated);
    }

    void GameStateExitAuthenticate()
    {
        BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.LoginCompleted);
    }

    /// <summary>
    /// Loads the menu scene if it isn't loaded yet, and leaves any room.
    /// </summary>
    void GameStateEnterMenusLoading()
    {
        if (!SceneManager.GetSceneByName(menuScene).isLoaded)
        {
            LoadMission(menuScene);
        }

        NetService.Instance.LeaveRoom();
    }

    /// <summary>
    /// Authenticated is entered only once the menu scene reports loaded.
    /// </summary>
    void GameStateUpdateMenusLoading()
    {
        if (SceneManager.GetSceneByName(menuScene).isLoaded)
        {
            SwitchState(GameState.Authenticated);
        }
    }

	/// <summary>
	/// Enters the menus, but first sends players without a display name to login, and players who
	/// haven't finished the tutorial into the tutorial mission queue.
	/// </summary>
	void GameStateEnterMenus()
	{
		TransitionToSnapshot("Menu", 1);

		if (!testingMission)
		{
			if (String.IsNullOrEmpty(playerData.displayName))
			{
				GLog.Log(GLogCategory.Menu, "Player has to set display name");
				// After the name is entered, this method runs again through the login menu's event
				// and re-checks from the start.
				Menu.Display<Menu_Login>().OnNameInputComplete += GameStateEnterMenus;
				return;
			}
			else if (!playerData.completedFunnels.Contains(FunnelEvent.TutorialMissionStart) && buildInfo.tutorialEnabled)
			{
				GLog.Log(GLogCategory.Menu, "Player has to complete tutorial");
				NetService.Instance.JoinQueue(new [] {Game.dataModel.missions[3].scenes[0]}, true);
				return;
			}
			else
			{
				NetService.Instance.RefreshGameState();
				NetService.Instance.LeaveRoom();

				Menu.Display<Menu_MainPersistent>();

				// Unclaimed items wait for the landing submenu, then 1 second more. The list is
				// copied, cleared and saved before RedeemItems is sent, so the same items cannot
				// be redeemed twice.
				if (playerData.unclaimedItems.Count > 0)
				{
					ThreadedDelegate.ExecuteUpdateLoop(() =>
					{
						if (Menu.Find<Submenu_MainLanding>() == null)
							return true;
						ThreadedDelegate.ExecuteDelayed(1f, () =>
						{
							var copyOfUnclaimed = playerData.unclaimedItems.ToPooledList();
							playerData.unclaimedItems.Clear();
							SaveGame();
							BroadcastMessage(GameEvent.RedeemItems, copyOfUnclaimed, false);
						});

						return false;
					});
				}
			}
		}
	}

	/// <summary>
	/// Clears the bot-check timer and shows the briefing, or the loading menu for a player still in
	/// the tutorial.
	/// </summary>
	void GameStateEnterMatchmaking()
	{
		stateMachineGameState.SetStateToken(GameState.QueuedMatchmaking, null);

		// Records whether an equip tutorial is present in the scene; the ready countdown and the
		// mission-running checks skip while this is true.
		inTutorial = FindObjectOfType<EquipTutorialController>();
		if (buildInfo.tutorialEnabled)
		{
			if (playerData.completedFunnels.Contains(FunnelEvent.TutorialMissionStart))
			{
				Menu.Display<Menu_MissionBriefing>();
			}
			else
			{
				Menu.Display<Menu_Loading>();
			}
		}
		else
		{
			Menu.Display<Menu_MissionBriefing>();
		}

		BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.MissionSelect);
	}

	/// <summary>
	/// Leaving matchmaking back to the menus leaves room, queue and group.
	/// </summary>
	void GameStateTransitionMatchmakingToMenus()
	{
		NetService.Instance.LeaveRoom();
		NetService.Instance.LeaveQueue();
		NetService.Instance.LeaveGroup();
	}

	/// <summary>
	/// Host-only. A full room starts the character countdown and begins loading. Otherwise bots are
	/// checked 2 seconds after entering and then about every 1 second.
	/// </summary>
	void GameStateUpdateMatchmaking()
	{
		if (NetService.inRoom && isHost)
		{
			if (NetService.room.playerData.Count >= NetService.room.GetProperty<int>(RoomProperty.MaxPlayers))
			{
				NetService.Instance.SetRoomProperty(RoomProperty.ReadyTimeout, buildInfo.characterSelectCountdown);
				SwitchState(GameState.MissionLoading);
				return;
			}
			else if (stateMachineGameState.GetStateToken(GameState.QueuedMatchmaking) == null)
			{
				stateMachineGameState.SetStateToken(GameState.QueuedMatchmaking, Time.time + 2);
			}
			else if (Time.time > (float) stateMachineGameState.GetStateToken(GameState.QueuedMatchmaking))
			{
				stateMachineGameState.SetStateToken(GameState.QueuedMatchmaking, Time.time + 1);
				CheckBotsInMission();
			}
		}
	}

	/// <summary>
	/// Seeds the shared random generator from the room seed, then loads the mission scene after 1
	/// second.
	/// </summary>
	void GameStateEnterLoadingMission()
	{
		BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.MissionLoading);
		if (!testingMission)
		{
			Menu.Close<Menu_MainPersistent>();
			if (Menu.Find<Menu_MissionBriefing>())
				Menu.Display<Menu_MissionLoadingOverlay>();

			random = new MersenneTwister(NetService.room.GetProperty<int>(RoomProperty.Seed));
			ThreadedDelegate.ExecuteDelayed(1f,
				() =>
				{
					LoadMission(NetService.room.GetProperty<string>(RoomProperty.CurrentMission));
				});
		}
	}

	/// <summary>
	/// Host-only: waits for players to report IsLoaded before generating. Offline, everyone must be
	/// loaded. Online, it proceeds when everyone is loaded or loadingMissionTimeout has passed,
	/// after a further 3 second grace stored in the MissionGenerating token.
	/// </summary>
	void GameStateUpdateLoadingMission()
	{
		if (isHost)
		{
			int numOfPlayersLoaded = 0;
			int playersNeeded = NetService.room.GetProperty<int>(RoomProperty.MaxPlayers);
			foreach (var player in NetService.room.playerData)
			{
				if (player.Value.GetProperty<bool> (PlayerProperty.IsLoaded))
					numOfPlayersLoaded++;
			}

			// early out if no players loaded
			if (numOfPlayersLoaded == 0)
				return;

			if (isOffline)
			{
				if (numOfPlayersLoaded >= playersNeeded)
					SwitchState(GameState.MissionGenerating);
			}
			else if (numOfPlayersLoaded >= playersNeeded || stateMachineGameState.timeInCurrentState > buildInfo.loadingMissionTimeout)
			{
				if (stateMachineGameState.GetStateToken(GameState.MissionGenerating) == null)
				{
					stateMachineGameState.SetStateToken(GameState.MissionGenerating, Time.time + 3);
				}
				else if (Time.time > (float)stateMachineGameState.GetStateToken(GameState.MissionGenerating))
				{
					SwitchState(GameState.MissionGenerating);
				}
			}
		}
	}

	void GameStateEnterMissionGenerating()
	{

	}

	/// <summary>
	/// Drives level initialization every frame. Without a world generator the level starts at once
	/// and the game moves to CharacterSelect when done. With one, it waits for generation and then
	/// flags NeedsGameState for the host.
	/// </summary>
	void GameStateUpdateMissionGenerating()
	{
		if (ModularWorldGenerator.Instance == null)
		{
			if (!LevelManager.Initializing)
			{
				LevelManager.Instance.InitializeLevel();
			}
            else if (LevelManager.Initialized)
            {
                SwitchState(GameState.CharacterSelect);
            }
			// Without a generator the host block below is skipped, and the state is left from the
			// branch above.
			return;
		}
		else
		{
			if (ModularWorldGenerator.Instance.generationComplete)
			{
				if (!LevelManager.Initializing)
				{
					LevelManager.Instance.InitializeLevel();
				}
				else if (LevelManager.Initialized && !NetService.localClient.GetProperty<bool>(PlayerProperty.NeedsGameState))
				{
					NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.NeedsGameState, true);
				}
			}
		}

		// A failed generation abandons the mission through LostRoomConnectionContinuing, which
		// loads the menus again.
		if (isHost)
		{
			if (ModularWorldGenerator.Instance.generationFailed)
			{
				SwitchState(GameState.LostRoomConnectionContinuing);
			}
			else if (ModularWorldGenerator.Instance.generationComplete)
			{
				int playersLoaded = 0;
				foreach (var kvp in NetService.room.playerData)
				{
					if (kvp.Value.GetProperty<bool>(PlayerProperty.NeedsGameState))
						playersLoaded++;
				}

				var totalTime = stateMachineGameState.timeInCurrentState;
				// Moves to CharacterSelect once all players flagged or the loading timeout passes.
				if (playersLoaded >= NetService.room.GetProperty<int>(RoomProperty.MaxPlayers) || totalTime > buildInfo.loadingMissionTimeout)
				{
					SwitchState(GameState.CharacterSelect);
				}
			}
		}
	}

    void GameStateEnterWaitingForPlayersReady()
	{
        TransitionToSnapshot("Game", 3);
    }

    /// <summary>
    /// Runs the character select countdown. Single player skips straight to the intro. The host
    /// publishes the remaining seconds and starts the intro at 0 or once enough humans are set up.
    /// Every client spawns its own character once it is set up.
    /// </summary>
    void GameStateUpdateWaitingForPlayersReady()
	{
		if (NetService.isSinglePlayer)
		{
			SwitchState(GameState.IntroSequence);
		}
		if (isHost && !inTutorial)
		{
			int currentReadyCountdown = NetService.room.GetProperty<int>(RoomProperty.ReadyTimeout);

			if (currentReadyCountdown <= 0)
			{
				SwitchState(GameState.IntroSequence);
			}
			else
			{
				// Example: a countdown of 20 with 7.4 seconds elapsed gives 13. The room property
				// is written only when the whole-second value changes, and bots are re-checked at
				// the same moment.
				int setValue = buildInfo.characterSelectCountdown - (int) stateMachineGameState.timeInCurrentState;
				if (setValue != currentReadyCountdown)
				{
					CheckBotsInMission();
					NetService.Instance.SetRoomProperty(RoomProperty.ReadyTimeout, setValue);
				}
			}

			int numReady = 0;
			foreach (var kvp in NetService.room.playerData)
			{
				// Only set-up humans count toward MinPlayers; bots are ignored.
				if (!kvp.Value.GetProperty<bool>(PlayerProperty.IsBot) && kvp.Value.GetProperty<bool>(PlayerProperty.IsSetup))
					numReady++;
			}
			if (numReady >= NetService.room.GetProperty<int>(RoomProperty.MinPlayers))
			{
				SwitchState(GameState.IntroSequence);
            }
		}

        // Inits at the INTRO_SEQUENCE is a bit too late, so characters are spawned here
		if (NetService.localClient.GetProperty<bool>(PlayerProperty.IsSetup) && !NetService.localClient.GetProperty<bool>(PlayerProperty.IsSpawned))
		{
			SpawnMissionCharacters();
		}
	}

    /// <summary>
    /// Locks in an automatic pick for a local player who never chose, picks bots, and spawns anyone
    /// not yet spawned.
    /// </summary>
    void GameStateEnterPlayingIntro()
	{
        // Lock in local player
		if (!NetService.localClient.GetProperty<bool>(PlayerProperty.IsSetup))
		{
			AutoPickLocalCharacter();
			NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.IsSetup, true);
		}

		AutoPickBotCharacters();
		SpawnMissionCharacters();
    }

    /// <summary>
    /// The intro lasts a single update before gameplay starts.
    /// </summary>
    void GameStateUpdatePlayingIntro()
    {
        // Transition to next state
        SwitchState(GameState.GameplayActive);
    }

	/// <summary>
	/// Starts scoring and loot, applies the game audio snapshot, records the tutorial state, and
	/// reports the mission and chosen unit to analytics.
	/// </summary>
	void GameStateEnterMissionRunning()
	{
		StartScoring();
		if (testingMission)
		{
			TransitionToSnapshot("Game", 0);
			return;
		}
		else
		{
			TransitionToSnapshot("Game", 1);
		}

		inTutorial = FindObjectOfType<BasicTutorialController>();

		if (isHost)
        {
        	BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.MissionStarted)
                .SetData(NetService.room.GetProperty<string>(RoomProperty.CurrentMission))
                .SetData(NetService.room.GetProperty<bool>(RoomProperty.IsBalanced));
        }
        var localUnitDataUsed = NetService.localClient.GetProperty<int>(PlayerProperty.UnitDataId);
        if (dataModel.units.ContainsKey(localUnitDataUsed))
        {
            BroadcastMessage(GameEvent.AnalyticsEvent)
                .SetData(AnalyticsEvent.UnitChosenForMission)
                .SetData(dataModel.units[localUnitDataUsed]);
        }
	}

	/// <summary>
	/// Host-only party-wipe logic. Missing players are replaced with bots, and when no unit is
	/// alive a countdown runs that ends in MissionLost.
	/// </summary>
	void GameStateUpdateMissionRunning()
	{
		if (!isHost || !NetService.inRoom || testingMission || inTutorial)
			return;

		int totalConnected = 0;
		int unitsAlive = 0;
		foreach (var kvp in NetService.room.playerData)
		{
			unitsAlive += kvp.Value.GetProperty<bool>(PlayerProperty.PlayerUnitAlive) ? 1 : 0;
			totalConnected += kvp.Value.GetProperty<bool>(PlayerProperty.IsSpawned) ? 1 : 0;
		}

		// Multiplayer rooms with fewer spawned players than MaxPlayers are topped up with bots,
		// which are then spawned.
		if (!NetService.isSinglePlayer && totalConnected < NetService.room.GetProperty<int>(RoomProperty.MaxPlayers))
		{
			CheckBotsInMission();
			SpawnMissionCharacters();
		}

		// The GameplayActive token is null on entry, set to false on any update with someone
		// alive, and set to the wipe time when everyone is dead. Wipe handling therefore needs at
		// least one update with a living unit first.
		if (unitsAlive == 0 && stateMachineGameState.GetStateToken(GameState.GameplayActive) != null)
		{
			// The first update of a wipe stores the time, plays the death sound and starts a
			// vignette pulse.
			if (stateMachineGameState.GetStateToken(GameState.GameplayActive).Equals(false))
			{
				stateMachineGameState.SetStateToken(GameState.GameplayActive, stateMachineGameState.timeInCurrentState);

				Recycler.Instantiate(Resources.Load<GameObject>("DeathSynth"));
				// The pulse rate is the inverse of the timeout minus 1; for example a timeout of
				// 11 gives 1/10.
				HUD.PulseVignette(1f / (dataModel.globals.missionFailedTimeout - 1f), 1, LoopType.Incremental);
			}

			float wipeTime = (float) stateMachineGameState.GetStateToken(GameState.GameplayActive);
			float diff = stateMachineGameState.timeInCurrentState - wipeTime;

            // Example: a timeout of 10, a wipe at 30.0 seconds and a current time of 33.6 seconds
            // give 10 - 3.6 = 6.4, truncated to 6, never below 0.
            int readyCountdown = Mathf.Max((int)(dataModel.globals.missionFailedTimeout - diff), 0);
			int currentReadyCountdown = NetService.room.GetProperty<int>(RoomProperty.ReadyTimeout);

			// Changes happen once per whole second. The dying snapshots start only while the
			// low-pass value is at MAX_FREQ with a selected unit, so they are not restarted each
			// second.
			if (currentReadyCountdown != readyCountdown)
			{
				if (gameLPF == MAX_FREQ && GameUnit.selectedUnit)
				{
					TransitionToSnapshot("DyingStart", 0);
					ThreadedDelegate.ExecuteNextFrame(() =>
					{
						TransitionToSnapshot("DyingEnd", dataModel.globals.missionFailedTimeout - 1);
					});
				}

				NetService.Instance.SetRoomProperty(RoomProperty.ReadyTimeout, readyCountdown);
                // Reaching 0 loses the mission.
                if (readyCountdown <= 0)
				{
					SwitchState(GameState.MissionLost);
				}
			}
		}
		else 
		{
			// With someone alive again, a lowered low-pass value means a wipe was cut short: the
			// death sound and vignette are removed and the game snapshot restored.
			if (gameLPF < MAX_FREQ)
			{
				var deathSynth = GameObject.Find("DeathSynth");
				if (deathSynth)
					Destroy(deathSynth);

				HUD.RemoveVignette(1f);
				TransitionToSnapshot("Game", 1);
			}
			stateMachineGameState.SetStateToken(GameState.GameplayActive, false);
		}
	}

    /// <summary>
    /// Leaving gameplay back to the menus leaves room, queue and group.
    /// </summary>
    void GameStateTransitionMissionRunningToMenusLoading()
	{
		NetService.Instance.LeaveRoom();
		NetService.Instance.LeaveQueue();
		NetService.Instance.LeaveGroup();
	}

	/// <summary>
	/// Won and lost missions compute rewards, freeze the camera, stage the result animation and
	/// announce the end. Lost connections go straight back to the menus.
	/// </summary>
	void GameStateEnterMissionEnded(GameState state)
	{
		switch (state)
		{
			case GameState.MissionLost:
			case GameState.MissionWon:
				{
					if (NetService.inRoom)
					{
						if (isHost)
						{
							// The host computes the soft-currency award, and every client later
							// adds it through RoomProperty.SoftCurrencyAward.
							var award = (float)dataModel.globals.currencyBaseMissionReward;
							if (state == GameState.MissionLost)
							{
								award *= 0.5f;
							}

							int currentLevel = NetService.localClient.GetProperty<int>(PlayerProperty.UnitLevel);
							// Example: base 100, lost so 50, host unit level 4 and multiplier 0.5
							// give 50 × 2 = 100. A balanced bonus of 0.2 plus a boss bonus of 0.5
							// then add 70, for 170. The int cast truncates.
							award *= currentLevel * dataModel.globals.currencyLevelMultiplier;

							var killedUnits = NetService.room.GetProperty<Dictionary<UnitClassType, int>>(RoomProperty.ClassKilled) ?? new Dictionary<UnitClassType, int>();
							var awardBonus = 0f;
							if (NetService.room.GetProperty<bool>(RoomProperty.IsBalanced))
								awardBonus += dataModel.globals.currencyBalancedPartyBonus;
							if (killedUnits.ContainsKey(UnitClassType.Miniboss))
								awardBonus += dataModel.globals.currencySubBossBonus;
							if (killedUnits.ContainsKey(UnitClassType.Boss))
								awardBonus += dataModel.globals.currencyBossBonus;

							award += (award * awardBonus);

							NetService.Instance.SetRoomProperty(RoomProperty.SoftCurrencyAward, (int) award);
						}

						// Each client grants the room's accumulated XP to the unit it played.
						int playerUnit = NetService.localClient.GetProperty<int>(PlayerProperty.UnitDataId);
						int xpArea = NetService.room.GetProperty<int>(RoomProperty.XPAward);
						BroadcastMessage((GameEvent.XPChanged), playerUnit, xpArea);
					}

					Menu.Close<HUD>();
					GameCamera.Freeze();

					if (GameUnit.selectedUnit && state == GameState.MissionWon)
					{
                        // Determine facing of results area

                        var winAnimationPosition = GameObject.FindWithTag("WinAnimationPosition");

                        // A position is made at the unit if the scene lacks one, so the win
                        // sequence can continue.
                        if (!winAnimationPosition)
                        {
                        	GLog.LogError(GLogCategory.Gameplay, "No WinAnimationPosition in scene, creating one to not break everything.");

                        	winAnimationPosition = new GameObject("WinAnimationPosition");
                        	winAnimationPosition.tag = "WinAnimationPosition";
                        	winAnimationPosition.transform.position = GameUnit.selectedUnit.transform.position;
                        }

						GameUnit.selectedUnit.SwapSkin(null);

						Vector3 facingPos = winAnimationPosition.transform.position;
						// Facing uses only the horizontal part of the marker's forward vector.
						Quaternion facingRotation = Quaternion.LookRotation(Vector3.Scale(winAnimationPosition.transform.forward, new Vector3(1, 0, 1)));
						Transform animationCamParent = GameUnit.selectedUnit.transform.Search("VictoryCamera");
						Transform animationCam = GameCamera.Cam.transform;

						animationCam.parent = animationCamParent;

						GameCamera.Cam.nearClipPlane = 0.3f;


                        var animator = GameUnit.selectedUnit.mAnimator;

                        // The animator can override the victory camera's field of view; 0 means no
                        // override, and 32 is used then.
                        var overrideFov = animator.currentAnimator.GetFloat("VictoryFOV");
                        if (overrideFov != 0)
                        {
                            GameCamera.Cam.fieldOfView = overrideFov;
                        }
                        else
                        {
                            GameCamera.Cam.fieldOfView = 32;
                        }

                        GameUnit.selectedUnit.mTransform.position = facingPos;
                        GameUnit.selectedUnit.mTransform.rotation = facingRotation;


                        GameUnit.selectedUnit.TransferVFXToSkin();

                        animator.currentAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                        
						// A unit with a VictoryCamera child plays its victory animation with the
						// camera parented there. Otherwise a headquarters pose is shown from a
						// camera placed in front of the unit.
						if (animationCamParent)
						{
							animationCam.ResetAll(Space.Self);
							animationCam.Rotate(Vector3.up, 180, Space.Self);
                            // Trigger victory animation with animationCam
                            animator.SetBool(StateAnimator.Victory, true);
                            GameUnit.selectedUnit.LockMovement("WinAnimation");
                            GameUnit.selectedUnit.LockRotation("WinAnimation");
						}
						else
						{
                            // Cinematic transition to results view
                            animator.SetBool(StateAnimator.Headquarters, true);

							animationCam.rotation = facingRotation;
							var camPos = facingPos;
							// The camera height is the root bone height plus half the root bone's
							// offset above the unit's origin.
							camPos.y = GameUnit.selectedUnit.rootBone.position.y + (GameUnit.selectedUnit.rootBone.position.y - GameUnit.selectedUnit.transform.position.y) / 2;
							camPos += animationCam.forward * 2;

							animationCam.position = camPos;
							animationCam.rotation = Quaternion.AngleAxis(180, Vector3.up) * facingRotation;
						}

						StartCoroutine(GoToMissionResults(GameUnit.selectedUnit.mAnimator.currentAnimator, state));
					}
					else
					{
						StartCoroutine(GoToMissionResults(null, state));
					}

                    BroadcastMessage(GameEvent.GameModeEnded).SetData(state == GameState.MissionWon);
                    BroadcastMessage(GameEvent.FunnelCompleted).SetData(FunnelEvent.MissionEnded);
                    BroadcastMessage(GameEvent.AnalyticsEvent)
                        .SetData(AnalyticsEvent.Timing)
                        .SetData("Mission")
                        .SetData("Duration")
                        .SetData((int) (utcNow - NetService.room.GetProperty<DateTime>(RoomProperty.MissionStartTime)).TotalMilliseconds);

				}
				break;
			case GameState.LostRoomConnection:
			case GameState.LostRoomConnectionContinuing:
				{
					SwitchState(GameState.MenusLoading);
				}
				break;

		}
	}

	/// <summary>
	/// Shows the mission result text, plays the win pose or defeat camera move unless a basic
	/// tutorial is present, waits for the text's audio, and then fades to the results menu.
	/// </summary>
	private IEnumerator GoToMissionResults (Animator animator, GameState state)
	{
		GameObject completeText = null;
		if (state == GameState.MissionLost)
		{
			completeText = Instantiate<GameObject>(AssetLoader.Load<GameObject>("Miscellaneous/MissionFailedText"));
		}
		else
		{
			completeText = Instantiate<GameObject>(AssetLoader.Load<GameObject>("Miscellaneous/MissionCompleteText"));
			TransitionToSnapshot("WinState", 0.25f);
		}

		BroadcastMessage(GameEvent.GamePaused).SetData(state == GameState.MissionWon);

		// Skip the victory pose on the tutorial
		if (FindObjectOfType<BasicTutorialController>() == null)
		{
            // A win waits for the animator to enter the victory state and then to reach 99% of it.
            // A null animator passes both waits at once.
            if (state == GameState.MissionWon)
            {
                // Play the transition pose
                yield return new WaitUntil(() => animator == null || animator.GetCurrentAnimatorStateInfo(0).IsName("victory"));

                // Play the pose to completion
                yield return new WaitUntil(() => animator == null || animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.99f);
            }
            else if (!inTutorial && GameUnit.selectedUnit)
            {
                // Defeat animation
                var camPos = GameUnit.selectedUnit.rootBone.position + Vector3.up * 5;
                // The defeat camera sits 5 units above the root bone and looks at it, then rises
                // another 5 units while turning 20 degrees over 5 seconds.
                var rootDirection = (GameUnit.selectedUnit.transform.position - GameUnit.selectedUnit.rootBone.position).normalized;
                GameCamera.Cam.transform.position = camPos;
                GameCamera.Cam.transform.LookAt(GameUnit.selectedUnit.rootBone.position, -rootDirection);
                GameCamera.Cam.transform.Rotate(Vector3.up, -10, Space.World);


                // rotate camera downwards
                var flytoCamPos = camPos + Vector3.up * 5;
                // Tweens already on the camera are killed first so they do not fight the sequence.
                GameCamera.Cam.transform.DOKill();
                var cameraSequence = DOTween.Sequence();
                cameraSequence.Append(
                    GameCamera.Cam.transform.DOMove(flytoCamPos, 5)
                );

                cameraSequence.Join(
                    GameCamera.Cam.transform.DORotate(Vector3.up * 20, 5, RotateMode.WorldAxisAdd)
                );

                cameraSequence.Play();

                TransitionToSnapshot("LoseState", 5);

                yield return cameraSequence.WaitForStart();

                yield return cameraSequence.WaitForCompletion();
            }
            else
            {
                GLog.LogError("Invalid GameModeEnded condition met!");
                Debug.Break();
            }

            // Waits for the result text's audio to finish when it has any.
            var aSource = completeText.GetComponent<AudioSource>();
            if (aSource)
            {
                yield return new WaitForAudio(aSource);
            }
        }


		// A 3 second fade to black hides the swap to the results menu, followed by a 2 second fade
		// back in.
		FadeToColor.TweenTo(Color.black, 3).onComplete += () =>
		{
			if (completeText)
			{
				Destroy(completeText);
			}
			HUD.RemoveVignette(0);
			Menu.Display<Menu_MissionResults>();
			FadeToColor.TweenTo(Color.clear, 2f);
		};
	}

	/// <summary>
	/// Shows the loading menu unless it is already open; several states run this on entry.
	/// </summary>
	void ShowLoadingScreen()
	{
		if (Menu.Find<Menu_Loading>() == null)
			Menu.Display<Menu_Loading>();
	}

	/// <summary>
	/// Ticked from Update, so game state logic follows frame time.
	/// </summary>
	void StateMachinesUpdate()
	{
		stateMachineGameState.UpdateStateMachine();
	}
    #endregion

    #region MessageHandlers
    /// <summary>
    /// Keeps exactly one audio listener: on the selected unit when there is one, otherwise on this
    /// object. All others are destroyed, and one is added where it belongs if none is left.
    /// </summary>
    void HandleAudioListeners(GameMessage msg)
    {
        var allListeners = FindObjectsOfType<AudioListener>();
        bool foundGameUnit = GameUnit.selectedUnit;
        for (int i = 0; i < allListeners.Length; i++)
        {
            if (foundGameUnit == true)
            {
                if (allListeners[i].gameObject == GameUnit.selectedUnit.mGameObject)
                {
                    continue;
                }
                else
                {
                    // DestroyImmediate is used so the FindObjectOfType below no longer sees
                    // removed listeners.
                    DestroyImmediate(allListeners[i]);
                }
            }
            else
            {
                if (allListeners[i].gameObject != mGameObject)
                {
                    DestroyImmediate(allListeners[i]);
                }
            }
        }

        var listener = FindObjectOfType<AudioListener>();
        if (listener == null)
        {
            if (foundGameUnit == true)
            {
                listener = GameUnit.selectedUnit.GetOrAdd<AudioListener>();
            }
            else
            {
                listener = this.GetOrAdd<AudioListener>();
            }
        }
    }

    /// <summary>
    /// Enables depth texture and jitter shader variants globally and disables their opposites.
    /// </summary>
    void SetupShaderDefines()
    {
        Shader.EnableKeyword("DEPTHTEXTURES_ON");
        Shader.DisableKeyword("DEPTHTEXTURES_OFF");
        Shader.EnableKeyword("JITTER_ON");
        Shader.DisableKeyword("JITTER_OFF");
    }

    /// <summary>
    /// Gives the local player a unit if their pick is missing or not hired: the hired, enabled unit
    /// whose level is closest to the average set-up human level, with random tie breaks. Missions
    /// marked to skip briefing are left alone.
    /// </summary>
    void AutoPickLocalCharacter()
	{
		// we don't care, the mission is premade. We good.
		var currentMissionScene = NetService.room.GetProperty<string>(RoomProperty.CurrentMission);
		foreach (var kvp in dataModel.missions)
		{
			if (kvp.Value.scenes.Contains(currentMissionScene))
			{
				if (kvp.Value.skipBriefing)
					return;
			}
		}

		var unitId = NetService.room.playerData[NetService.localClient.playerId].GetProperty<int>(PlayerProperty.UnitDataId);

		// The average starts from 1 rather than 0. Example: set-up players at levels 5 and 7 give
		// (1 + 5 + 7) / 2 = 6 with integer division.
		var averagePlayerLevel = 1;
		var averageCount = 0;
		foreach (var kvp in NetService.room.playerData)
		{
			if (
				kvp.Value.GetProperty<bool>(PlayerProperty.IsSetup)
				&& !kvp.Value.GetProperty<bool>(PlayerProperty.IsBot)
			)
			{
				averagePlayerLevel += kvp.Value.GetProperty<int>(PlayerProperty.UnitLevel);
				averageCount++;
			}
		}

		if (averageCount > 0)
		{
			averagePlayerLevel = averagePlayerLevel / averageCount;
		}

		if (!dataModel.units.ContainsKey(unitId) || !playerData.units[unitId].hired)
		{
			var autoPick = new List<int>();
			foreach (var kvp in playerData.units)
			{
				var unitData = dataModel.units[kvp.Key];
				if (!unitData.enabled || !kvp.Value.hired)
				{
					continue;
				}
				autoPick.Add(kvp.Key);
			}

			if (autoPick.Count == 0)
				return;

			// Each unit draws its random tie-break once, so the comparer stays consistent.
			var tieBreak = autoPick.ToDictionary(id => id, id => UnityEngine.Random.value);
			// Sorting by level distance puts the closest unit first. Example: with an average of
			// 6, units at levels 5, 8 and 7 sort as 5 and 7 (both 1 away, in random order), then
			// 8.
			autoPick.Sort((x, y) =>
				{
					var xlevelDiff = Mathf.Abs(averagePlayerLevel - playerData.units[x].level);
					var ylevelDiff = Mathf.Abs(averagePlayerLevel - playerData.units[y].level);
					if (xlevelDiff != ylevelDiff)
						return xlevelDiff.CompareTo(ylevelDiff);
					else
						return tieBreak[x].CompareTo(tieBreak[y]);
				});

			unitId = autoPick[0];

			// Unit, skin and level are published so other clients spawn the same character.
			NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.UnitDataId, playerData.units[unitId].unitId);
			NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.UnitSkinId, playerData.units[unitId].selectedSkin);
			NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.UnitLevel, playerData.units[unitId].level);

			GLog.LogFormat(GLogCategory.Menu, "Auto-picked character {0}", unitId);
		}
	}

	/// <summary>
	/// Host-only: gives each bot a random enabled unit that no human and no earlier bot has picked,
	/// using the bot's selected skin, with its level set to the average human level.
	/// </summary>
	void AutoPickBotCharacters()
	{
		if (!isHost)
			return;

		var averagePlayerLevel = 1;
		var averageCount = 0;
		// Collects human picks, including -1 for humans who have not chosen, so bots avoid them.
		var pickedUnitData = new List<int>();
		foreach (var kvp in NetService.room.playerData)
		{
			if (!kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
			{
				pickedUnitData.Add(kvp.Value.GetProperty<int>(PlayerProperty.UnitDataId));
				if (kvp.Value.GetProperty<bool>(PlayerProperty.IsSetup) && !kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
				{
					averagePlayerLevel += kvp.Value.GetProperty<int>(PlayerProperty.UnitLevel);
					averageCount++;
				}
			}
		}

		if (averageCount > 0)
		{
			averagePlayerLevel = averagePlayerLevel / averageCount;
		}

		foreach (var kvp in NetService.room.playerData)
		{
			if (!kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
				continue;

			var unitData = kvp.Value.GetProperty<int>(PlayerProperty.UnitDataId);
			var playerDataModel = kvp.Value.GetProperty<PlayerData>(PlayerProperty.PlayerData);
			var autoPick = new List<int>();
			foreach (var unitKvp in dataModel.units)
			{
				if (!unitKvp.Value.enabled || pickedUnitData.Contains(unitKvp.Key))
				{
					continue;
				}
				autoPick.Add(unitKvp.Key);
			}

			// With no candidates left the pick is 0. A bot already holding the pick keeps it, and
			// nothing is republished.
			int pickValue = autoPick.Count > 0 ? autoPick[UnityEngine.Random.Range(0, autoPick.Count)] : 0;
			if (pickValue != unitData)
			{
				unitData = pickValue;
				// Uses the skin chosen in the bot's generated account when it has one, otherwise
				// the unit's first skin.
				int skin = playerDataModel != null ?
					playerDataModel.units[unitData].selectedSkin
					: dataModel.units[unitData].skins[0].id;

				NetService.Instance.SetPlayerProperty(kvp.Key, PlayerProperty.IsSetup, true);
				NetService.Instance.SetPlayerProperty(kvp.Key, PlayerProperty.UnitDataId, unitData);
				NetService.Instance.SetPlayerProperty(kvp.Key, PlayerProperty.UnitSkinId, skin);
				NetService.Instance.SetPlayerProperty(kvp.Key, PlayerProperty.UnitLevel, averagePlayerLevel);

				GLog.LogFormat(GLogCategory.Menu, "Auto-picked character {0}", unitData);
				// Recorded so later bots in this loop do not take the same unit.
				pickedUnitData.Add(unitData);
			}
		}
	}

	/// <summary>
	/// Spawns the local player's character and, on the host, any bot characters not yet spawned;
	/// missions marked to skip briefing have premade characters and spawn nothing here.
	/// </summary>
	void SpawnMissionCharacters()
	{
        // we don't care, the mission is premade. We good.
		var currentMissionScene = NetService.room.GetProperty<string>(RoomProperty.CurrentMission);
		foreach (var kvp in dataModel.missions)
		{
			if (kvp.Value.scenes.Contains(currentMissionScene))
			{
				if (kvp.Value.skipBriefing)
					return;
			}
		}

		Vector3 spawnPos = LevelManager.SpawnPosition;

		foreach (var player in NetService.room.playerData)
		{
			var cur = player;
			// Each client spawns only what it controls, so no character is spawned twice.
			var canSpawn = cur.Key == NetService.localClient.playerId ||
				(cur.Value.GetProperty<bool>(PlayerProperty.IsBot) && isHost);

			if (canSpawn)
			{
				var hasSpawned = cur.Value.GetProperty<bool>(PlayerProperty.IsSpawned);
				if (hasSpawned)
					continue;

				var unitData = cur.Value.GetProperty<int>(PlayerProperty.UnitDataId);
				var level = cur.Value.GetProperty<int>(PlayerProperty.UnitLevel);
				var unitSkinId = cur.Value.GetProperty<int>(PlayerProperty.UnitSkinId);


				// Players without a valid unit, such as -1 before a pick, are skipped and retried
				// on a later call.
				if (!dataModel.units.ContainsKey(unitData))
					continue;
				
                // Each spawn point is a random offset within 5 units of the previous one, snapped
                // to the navmesh, so several spawns in one call drift from the level's spawn
                // point.
                spawnPos = World.ClosestPointOnNavmesh(spawnPos + UnityEngine.Random.insideUnitSphere * 5);
				var newUnit = AssetLoader.SpawnUnit(cur.Key, unitData, spawnPos, level, unitSkinId, null);

				if (newUnit.isMine)
				{
					LevelManager.SpawnGameCamera(newUnit.mTransform);
				}

				// IsSpawned stops this character from being spawned again and feeds the host's
				// connected count.
				NetService.Instance.SetPlayerProperty(cur.Key, PlayerProperty.IsSpawned, true);
			}
		}
	}

	/// <summary>
	/// Host-only: keeps MaxPlayers minus MinPlayers bots in the room at the average human level.
	/// Bots are added when there are too few, and removed when the room holds more than MaxPlayers.
	/// </summary>
	void CheckBotsInMission()
	{
		if (!isHost || !NetService.inRoom)
		{
			return;
		}

		int totalSpots = NetService.room.GetProperty<int>(RoomProperty.MaxPlayers);
		// Example: MaxPlayers 4 and MinPlayers 1 want 3 bots.
		int desiredBots = totalSpots - NetService.room.GetProperty<int>(RoomProperty.MinPlayers);

		int totalBots = 0;

		int totalPlayers = 0;
		int playerLevel = 0;
		foreach (var kvp in NetService.room.playerData)
		{
			if (kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
				totalBots++;
			else
			{
				totalPlayers++;
				playerLevel += kvp.Value.GetProperty<int>(PlayerProperty.UnitLevel);
			}
		}
		// Average human unit level with integer division, or 1 with no humans.
		playerLevel = totalPlayers > 0 ? playerLevel/ totalPlayers : 1;

		// With enough bots, only their levels are brought to the current average.
		if (totalBots >= desiredBots)
		{
			// fix bot level
			foreach (var kvp in NetService.room.playerData)
			{
				if (kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
				{
					if (kvp.Value.GetProperty<int>(PlayerProperty.UnitLevel) != playerLevel)
						NetService.Instance.SetPlayerProperty(kvp.Key, PlayerProperty.UnitLevel, playerLevel);
				}
			}
			return;
		}
	    for (int i = 0; i < desiredBots; i++)
		{
			var guid = Guid.NewGuid();
			// The bot's numeric id is taken from the first 4 bytes of its GUID.
			var botId = BitConverter.ToInt32(guid.ToByteArray(), 0);
			// One random trimmed line of the BotNames text becomes the bot's name.
			var names = Resources.Load<TextAsset>("BotNames").text.Split('\n');
			NetRoomPlayerData newPlayerData = new NetRoomPlayerData()
			{
				playerId = guid
			};

			var randomName = names[UnityEngine.Random.Range(0, names.Length)].Trim();

			var botUserData = PlayerData.GenerateDefaultAccount();
			botUserData.displayName = randomName;
			foreach (var unitData in dataModel.units)
			{
				if (!unitData.Value.enabled)
					continue;
				var unit = new PlayerUnitData();
				unit.unitId = unitData.Key;
				unit.hired = true;

				for (int j = 0; j < unitData.Value.skins.Count; j++)
				{
					unit.unlockedSkins.Add(unitData.Value.skins[j].id);
				}
				// Each enabled unit gets every skin unlocked and one selected at random; a unit
				// with no skins would make this range empty.
				unit.selectedSkin = unit.unlockedSkins[UnityEngine.Random.Range(0, unit.unlockedSkins.Count)];
				botUserData.units.Add(unitData.Key, unit);
			}

			newPlayerData
				.SetProperty(PlayerProperty.PlayerId_Player, botId)
				.SetProperty(PlayerProperty.PlayerName, randomName)
				.SetProperty(PlayerProperty.IsLoaded, true)
				.SetProperty(PlayerProperty.NeedsGameState, true)
				.SetProperty(PlayerProperty.IsBot, true)
				.SetProperty(PlayerProperty.UnitDataId, -1)
				.SetProperty(PlayerProperty.UnitType, -1)
				.SetProperty(PlayerProperty.UnitLevel, playerLevel)
				.SetProperty(PlayerProperty.UnitSkinId, 0)
				.SetProperty(PlayerProperty.PlayerData, botUserData);


			// Bots are marked loaded and needing game state at creation so loading waits never
			// hold for them.
			NetService.Instance.AddPlayerToRoom(NetService.room.missionId, newPlayerData);
			GLog.LogFormat(GLogCategory.Menu, "Adding bot {0}: {1}", botId, newPlayerData.GetProperty<string>(PlayerProperty.PlayerName));
		}

		// Extra bots are removed in the room's enumeration order until the count is back to
		// totalSpots.
		if (NetService.room.playerData.Count > totalSpots)
		{
			// correct overpopulation on lobby (eg. when exiting multiplayer)
			int diff = NetService.room.playerData.Count - totalSpots;
			foreach (var kvp in NetService.room.playerData)
			{
				if (diff == 0)
					break;
				if (kvp.Value.GetProperty<bool>(PlayerProperty.IsBot))
				{
					diff--;
					GLog.LogFormat(GLogCategory.Menu, "Removing bot {0}: {1}", kvp.Key, kvp.Value.GetProperty<string>(PlayerProperty.PlayerName));
                    NetService.Instance.RemovePlayerFromRoom(kvp.Key);
				}
			}
		}
	}
    #endregion

    #region Items
    /// <summary>
    /// Routes each object to the message that grants it: units, skins, timed missions, currency,
    /// looted items and party auras.
    /// </summary>
    void GiveItemsToPlayer(params object[] items)
    {
        foreach (var item in items)
        {
            if (item is UnitData)
            {
                BroadcastMessage(GameEvent.UnitUnlocked)
                    .SetData((item as UnitData).id);
            }
            else if (item is SkinData)
            {
                BroadcastMessage(GameEvent.SkinUnlocked)
                    .SetData(item);
            }
            else if (item is MissionData)
            {
                BroadcastMessage(GameEvent.TimeBasedItemUnlocked)
                    .SetData(item)
                    .SetData(dataModel.globals.missionCycleInterval);
            }
            else if (item is PremiumRevive)
            {
			}
			else if (item is PurchaseCost)
			{
				var pItem = item as PurchaseCost;
				BroadcastMessage(GameEvent.AddCurrency)
					.SetData(pItem.currencyType)
					.SetData(pItem.amount);
			}
            else if (item is LootedItem)
            {
                BroadcastMessage(GameEvent.ItemAquired, item as LootedItem);
            }
            else if (item is PartyAuraData)
            {
                // Legacy
				var pItem = item as PartyAuraData;
				// Party aura data is first turned into a looted item, so it is stored like any
				// other item.
				var aura = pItem.GetLootedItem(dataModel.gameMetaData);
				BroadcastMessage(GameEvent.ItemAquired, aura);
            }
        }
    }
    #endregion

    #region Singleton
    /// <summary>
    /// Returns the singleton, creating a new GameObject with this component when none exists; Awake
    /// of that new component then claims the slot.
    /// </summary>
    public static Game Instance
	{
		get
		{
			if (!mInstance)
				mInstance = new GameObject("GameInstance").AddComponent<Game>();
			return mInstance;
		}
	}

	static Game mInstance;

	IRBAnalyticsProvider analytics;
	public static bool isShuttingDown { get; private set; }

	/// <summary>
	/// The first instance becomes the singleton and any later one destroys its own GameObject.
	/// Setup order matters: audio, messaging and state machines must exist before SetupCallbacks
	/// subscribes handlers and Booting starts.
	/// </summary>
	void Awake()
	{
		if (!mInstance)
			mInstance = this;

		if (mInstance != this)
		{
			Destroy(mGameObject);
			return;
		}

        // An inactive child object exposed through emptyGameobject.
        emptyGameobject = new GameObject("EmptyRecyclerGameObject");
        emptyGameobject.transform.parent = transform;
        emptyGameobject.SetActive(false);

        GLog.LogFormat(GLogCategory.Game, "UnityVersion: {0}", Application.unityVersion);
        // Logs an optional build text resource and unloads it right away.
        var svnInfo = Resources.Load<TextAsset>("SVNInfo");
        if (svnInfo)
        {
            GLog.LogFormat(GLogCategory.Game, "BuildInfo: {0}", svnInfo.text);
            Resources.UnloadAsset(svnInfo);
        }

        this.AwakeAudio();
        InitGameMessaging();
        InitializeStateMachines();
        SetupCallbacks();

        SwitchState(GameState.Booting);
	}

    public static GameObject emptyGameobject;

    /// <summary>
    /// Game states advance once per rendered frame.
    /// </summary>
    void Update()
    {
        StateMachinesUpdate();
        PerformanceScaler.Update();
    }

    /// <summary>
    /// Networking is ticked at the fixed time step.
    /// </summary>
    void FixedUpdate()
    {
        UpdateNetworking();
    }

    /// <summary>
    /// Only the singleton reports scene loads, so duplicates being destroyed don't send extra
    /// LevelLoaded messages.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (mInstance != this)
            return;

        BroadcastMessage(GameEvent.LevelLoaded)
            .SetData(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Setting isShuttingDown before SaveGame makes the save write synchronously and send its
    /// upload immediately instead of after the 1 second delay.
    /// </summary>
    void OnApplicationQuit()
    {
        GLog.Log(GLogCategory.Game, "*** QUITTING ***");
        isShuttingDown = true;
        SaveGame();

        testingMission = false;

        Recycler.Clear(true);
        analytics.Shutdown();

        // Removes every object with that exact name, looping until no more are found.
        while (GameObject.Find("InputField Input Caret"))
        {
            DestroyImmediate(GameObject.Find("InputField Input Caret"));
        }
        GLog.CleanUp();
    }

    /// <summary>
    /// Marks shutdown, queues removal of this object's handlers, and disconnects from the server.
    /// </summary>
    void OnDestroy()
    {
        isShuttingDown = true;

        // Halt update quickly, don't do anything else
        CancelInvoke("MessageQueueUpdate");

        ClearCallbacks();
        DisconnectFromServer();

        System.Threading.Thread.Sleep(100);
    }
    #endregion
}
