/*
 * Turns game events into achievement broadcasts and reports achievements and scores to Facebook
 * through Unity's social platform interface. AchievementManager's handlers each check an event or
 * the current player data and send a GameEvent.AchievementCompleted message carrying an
 * Achievement value and the number 1. Completion tracking is left to whatever listens to that
 * message. Only boss kills keep state of their own: a JSON list of killed boss IDs in PlayerPrefs.
 * FacebookSocialPlatform implements ISocialPlatform over the Facebook SDK. Its constructor stores
 * the read and publish permission lists in static properties that the local user reads when
 * logging in, and achievement reports ask for publish permission before calling the Graph API.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using TorlaNex.RocketBoy.Contracts;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Holds no instance state; every handler is static, and Init subscribes six of them, each to the
/// event of matching name.
/// </summary>
public static class AchievementManager
{
    /// <summary>
    /// PlayerPrefs key under which the data IDs of bosses already killed are saved as a JSON array
    /// of ints, for example [3,12].
    /// </summary>
    const string BOSS_ACHIEVEMENT_STORAGE = "ACH_DEF_BOSSES";

    /// <summary>
    /// None of the six subscribed handlers runs on events until this has been called.
    /// </summary>
    public static void Init()
    {
        Game.Subscribe(GameEvent.FunnelCompleted, OnFunnelCompleted, Game.Instance, 0);
        Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged, Game.Instance, 0);
        Game.Subscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated, Game.Instance, 0);
        Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnPurchaseItemConfirmed, Game.Instance, 0);
        Game.Subscribe(GameEvent.GameUnitDied, OnGameUnitDied, Game.Instance, 0);
        Game.Subscribe(GameEvent.GameUnitRevived, OnGameUnitRevived, Game.Instance, 0);
    }

    /// <summary>
    /// Grants HelloUniverse only for chat messages whose sender identifier equals the local
    /// player's identifier; messages from anyone else are ignored.
    /// </summary>
    public static void OnChatMessageRecieved(GameMessage msg)
    {
        ChatMessage chatMsg = msg.Get<ChatMessage>();
        if (chatMsg.senderId == Game.playerData.playerIdentifier)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
             .SetData(Achievement.HelloUniverse)
             .SetData(1);
        }
    }

    /// <summary>
    /// Only two funnel steps map to achievements, finishing onboarding and starting the first
    /// match; any other funnel event falls through the switch with no broadcast.
    /// </summary>
    public static void OnFunnelCompleted(GameMessage msg)
    {
        FunnelEvent evt = msg.Get<FunnelEvent>();
        switch (evt)
        {
            case FunnelEvent.OnboardingEnd:
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.ReadyforBattle)
                 .SetData(1);
                break;
            case FunnelEvent.FirstMatchStarted:
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.TrainingWheelsOff)
                 .SetData(1);
                break;
        }
    }

    /// <summary>
    /// Entering GameState.InGame outside the tutorial broadcasts five achievements at once, so they
    /// all arrive together on the first non-tutorial match; every other state, and InGame during
    /// the tutorial, does nothing.
    /// </summary>
    public static void OnGameStateChanged(GameMessage msg)
    {
        GameState state = msg.Get<GameState>();

        switch (state)
        {
            case GameState.InGame:
                if (!Game.Instance.inTutorial)
                {
                    Game.BroadcastMessage(GameEvent.AchievementCompleted)
                     .SetData(Achievement.FreedomLivesOn)
                     .SetData(1);
                    Game.BroadcastMessage(GameEvent.AchievementCompleted)
                     .SetData(Achievement.AThorninthePantsofEvil)
                     .SetData(1);
                    Game.BroadcastMessage(GameEvent.AchievementCompleted)
                     .SetData(Achievement.CrasherofEvilParties)
                     .SetData(1);
                    Game.BroadcastMessage(GameEvent.AchievementCompleted)
                     .SetData(Achievement.MadeTOXONsMostWanted)
                     .SetData(1);
                    Game.BroadcastMessage(GameEvent.AchievementCompleted)
                     .SetData(Achievement.DeathTaxesandYou)
                     .SetData(1);
                }
                break;
        }
    }

    /// <summary>
    /// Re-evaluates achievements from the whole player data snapshot on every update, so the same
    /// achievements are broadcast again each time this event fires; nothing here remembers what was
    /// already sent.
    /// </summary>
    public static void OnPlayerDataUpdated(GameMessage msg)
    {
        // Level thresholds are cumulative: a unit at level 12 triggers PuncherofEvil (5) and
        // FighterofEvil (10) but not AvengerofEvil (15). Each qualifying unit broadcasts
        // separately, so three level-20 units send each level achievement three times.
        foreach (KeyValuePair<int, PlayerUnitData> kvp in Game.playerData.units)
        {
            // Any unit whose selected skin is not 0 earns the skin achievement.
            if (kvp.Value.selectedSkin != 0)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.TheseareMyButtKickingPants)
                 .SetData(1);
            }

            if (kvp.Value.level >= 5)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.PuncherofEvil)
                 .SetData(1);
            }

            if (kvp.Value.level >= 10)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.FighterofEvil)
                 .SetData(1);
            }

            if (kvp.Value.level >= 15)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.AvengerofEvil)
                 .SetData(1);
            }

            if (kvp.Value.level >= 20)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.CertifiedEnemyofEvil)
                 .SetData(1);
            }
        }
        
        // Stops at the first friend whose status is FriendsWithYou, so there is at most one
        // AlliesinJustice broadcast per update.
        foreach(FriendData data in Game.playerData.friendsList)
        {
            if(data.friendShipStatus == PlayerFriendshipStatus.FriendsWithYou)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.AlliesinJustice)
                 .SetData(1);
                break;
            }
        }

        // Likewise stops after the first Legendary item found in the inventory.
        foreach (KeyValuePair<Guid, LootedItem> kvp in Game.playerData.inventory)
        {
            if(kvp.Value.rarity == ItemRarity.Legendary)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.MyGunShootsSmallerGuns)
                 .SetData(1);
                break;
            }
        }

        // Measures the run of consecutive calendar days that ends on the day of the most recent
        // login; an empty login list skips both streak achievements.
        List<DateTime> latestLogins = Game.playerData.latestLogins;
        if (latestLogins.Count > 0)
        {
            // The counter starts at 1 for the most recent day itself. The loop then steps back one
            // day at a time and stops at the first day with no login, or once the counter reaches
            // 30.
            int dayCounter = 1;
            // Starts at DateTime's default value (year 1), so the scan below ends on the latest
            // login timestamp; its time of day is then dropped.
            DateTime latestDate = new DateTime();
            for(int i  = 0; i < latestLogins.Count; i++)
            {
                if(latestDate < latestLogins[i])
                {
                    latestDate = latestLogins[i];
                }
            }
            latestDate = latestDate.Date;

            // Example: logins on the 10th, 9th, 8th and 6th. The 9th and 8th are found (counter
            // 3), the 7th is missing so the loop stops at 3, giving DedicatedtoJustice but not the
            // seven-day achievement. Several logins on one day count once, because the search
            // breaks on the first match.
            while(dayCounter < 30)
            {
                latestDate = latestDate.AddDays(-1);
                bool found = false;
                for (int i = 0; i < latestLogins.Count; i++)
                {
                    if (latestLogins[i].Date.Equals(latestDate))
                    {
                        dayCounter++;
                        found = true;
                        break;
                    }
                }

                if (!found)
                    break;
            }

            // The 3-day and 7-day thresholds are cumulative, so a streak of 7 or more broadcasts
            // both.
            if(dayCounter >= 3)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.DedicatedtoJustice)
                 .SetData(1);
            }

            if(dayCounter >= 7)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                 .SetData(Achievement.JusticeDoesntTakeHolidays)
                 .SetData(1);
            }
        }
    }

    /// <summary>
    /// Any purchased MissionData broadcasts three achievements; other purchasable item types are
    /// ignored.
    /// </summary>
    public static void OnPurchaseItemConfirmed(GameMessage msg)
    {
        PurchasableItem item = msg.Get<PurchasableItem>();
        if(item is MissionData)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
             .SetData(Achievement.AOneWayTickettoHeroism)
             .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
             .SetData(Achievement.GatewayShuffle)
             .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
             .SetData(Achievement.HaveBlasterWillTravel)
             .SetData(1);
        }
    }

    /// <summary>
    /// The message carries a GameUnit and a GameObject; destructible props are excluded before any
    /// check runs.
    /// </summary>
    public static void OnGameUnitDied(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>();
        GameObject gameObj = msg.Get<GameObject>();

        if (unit is GameUnit_Destructible)
            return;

        // The Unity object check on selectedUnit fails when nothing is selected or the unit has
        // been destroyed. The kill counts only when the message's GameObject is the selected
        // unit's GameObject.
        if(GameUnit.selectedUnit && gameObj == GameUnit.selectedUnit.gameObject)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.ShotHeardRoundtheVerse)
            .SetData(1);
        }

        // A boss death adds the boss's data ID to the persisted list, then compares that list with
        // every unit definition flagged Boss or ArenaBoss. When none of those definitions remain
        // unkilled, MakingtheRounds is broadcast.
        if (unit.isBoss)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.TheHarderTheyFall)
            .SetData(1);

            string bossJson = PlayerPrefs.GetString(BOSS_ACHIEVEMENT_STORAGE, string.Empty);
            List<int> killedBosses = null;

            // An absent key reads back as an empty string and starts a new list; otherwise the
            // stored JSON is parsed.
            if(string.IsNullOrEmpty(bossJson)) {
                killedBosses = new List<int>();
            } else {
                killedBosses = JsonConvert.DeserializeObject<List<int>>(bossJson);
            }

            // Keeps the list free of duplicates, so killing the same boss again leaves the stored
            // JSON unchanged.
            if (!killedBosses.Contains(unit.dataID))
                killedBosses.Add(unit.dataID);

            PooledList<int> bosses = PooledList<int>.Get();
            foreach (KeyValuePair<int, UnitData> kvp in Game.dataModel.units)
            {
                // A definition counts as a boss when either its Boss flag or its ArenaBoss flag is
                // set; all others are skipped.
                if ((kvp.Value.classType & UnitClassType.Boss) != UnitClassType.Boss && (kvp.Value.classType & UnitClassType.ArenaBoss) != UnitClassType.ArenaBoss)
                    continue;

                bosses.Add(kvp.Key);
            }

            // Iterates backwards so that RemoveAt does not shift elements not yet visited.
            // Example: bosses [4,9,15] with killed [4,15] leaves [9], so the achievement waits for
            // boss 9.
            for (int i = bosses.Count - 1; i >= 0; --i)
            {
                if (killedBosses.Contains(bosses[i]))
                    bosses.RemoveAt(i);
            }

            if (bosses.Count == 0)
            {
                Game.BroadcastMessage(GameEvent.AchievementCompleted)
                .SetData(Achievement.MakingtheRounds)
                .SetData(1);
            }

            // The pooled list goes back to the pool once counting is done and must not be touched
            // after this call.
            bosses.ReturnToPool(false);

            // Written on every boss death, even when the list did not change.
            PlayerPrefs.SetString(BOSS_ACHIEVEMENT_STORAGE, JsonConvert.SerializeObject(killedBosses));
        }

        // Data IDs 18 and 41 each trigger three achievements. These checks are independent of the
        // boss branch above, so a boss with one of these IDs sends both sets.
        if(unit.dataID == 18)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.JustWarmingUp)
            .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.BreakingaSweat)
            .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.ItsaBadTimetobeaBadGuy)
            .SetData(1);
        } else if (unit.dataID == 41) {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.TakingOuttheTrash)
            .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.FreelanceRecycler)
            .SetData(1);
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
            .SetData(Achievement.ScrapCollector)
            .SetData(1);
        }
    }

    /// <summary>
    /// A revive counts only for the selected unit, and only when the message's bool, read here as
    /// echoAbility, is false.
    /// </summary>
    public static void OnGameUnitRevived(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>();
        bool echoAbility = msg.Get<bool>();

        if (unit == GameUnit.selectedUnit && !echoAbility)
        {
            Game.BroadcastMessage(GameEvent.AchievementCompleted)
             .SetData(Achievement.Backformore)
             .SetData(1);
        }
    }
}

/// <summary>
/// Implements Unity's ISocialPlatform on top of the Facebook SDK. Achievements and score posting go
/// through the Graph API. Leaderboards, achievement descriptions, user loading and native UI are
/// answered with null, false, empty results or log messages.
/// </summary>
public class FacebookSocialPlatform : ISocialPlatform
{
    /// <summary>
    /// Its own ReportProgress posts the id straight to me/achievements. That path skips the
    /// publish-permission step of the platform's ReportProgress and ignores percentCompleted.
    /// </summary>
    public class FacebookPlatformAchievement : IAchievement
    {
        public bool completed { get; set; }
        public bool hidden { get; set; }

        public string id { get; set; }
        public DateTime lastReportedDate { get; set; }
        /// <summary>
        /// percentCompleted and completed are only held locally; neither is sent to Facebook by the
        /// report calls in this class.
        /// </summary>
        public double percentCompleted { get; set; }

        public void ReportProgress(Action<bool> callback)
        {
            // The callback receives true exactly when the Graph result has no error text.
            FB.API(string.Format("me/achievements?achievement={0}", id), HttpMethod.POST, (graphResult) => {
                if (string.IsNullOrEmpty(graphResult.Error))
                {
                    callback(true);
                }
                else
                {
                    callback(false);
                }
            });
        }
    }

    /// <summary>
    /// Local user backed by the Facebook login state. authenticated reads FB.IsLoggedIn live, while
    /// id reads the stored access token, so id is only usable after a login has stored a token.
    /// </summary>
    private class FacebookSocialUser : IUserProfile, ILocalUser
    {
        /// <summary>
        /// Caches the publish-permission outcome: once granted or once rejected,
        /// AuthenticatePublishing answers without contacting Facebook.
        /// </summary>
        public bool authenticatedToPublish { get; set; }
        public bool rejectedPublishPermission { get; set; }

        public AccessToken accessToken { get; set; }
        public bool authenticated { get { return FB.IsLoggedIn; } }
        public IUserProfile[] friends { get { return null; } }
        public string id { get { return accessToken.UserId; } }
        public Texture2D image { get { return null; } }
        public bool isFriend { get { return false; } }
        public UserState state { get { return UserState.Online; } }
        public bool underage { get { return false; } }
        public string userName { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Logs in with the platform's static read permission list, so the
            // FacebookSocialPlatform constructor must have set that list first.
            FB.LogInWithReadPermissions(readPermissions, (result) =>
            {
                // Success is judged from FB.IsLoggedIn rather than from the result object; the
                // token in the result is kept for id and for the permission checks.
                if (FB.IsLoggedIn)
                {
                    accessToken = result.AccessToken;
                    FB.API("me?fields=name", HttpMethod.GET, (graphResult) =>
                    {
                        if (string.IsNullOrEmpty(graphResult.Error))
                        {
                            // The display name is stored without spaces and lower-cased, for
                            // example "Big Red Cat" becomes "bigredcat".
                            userName = ((string)graphResult.ResultDictionary["name"]).Replace(" ", string.Empty).ToLowerInvariant();
                        }
                        else
                        {
                            Debug.LogError(graphResult.Error);
                        }

                        // Reports success even when the name lookup failed, because the login
                        // itself succeeded; userName then stays unset.
                        callback(true);
                    });
                }
                else
                {
                    callback(false);
                }
            });
        }

        /// <summary>
        /// Friends are not loaded; the callback always receives false.
        /// </summary>
        public void LoadFriends(Action<bool> callback)
        {
            callback(false);
        }

        public void AuthenticatePublishing(Action<bool> callback)
        {
            if (authenticatedToPublish)
                callback(true);
            else if (rejectedPublishPermission)
                callback(false);
            else
            {
                // Counts granted permissions that appear in the publish list. When that count
                // equals the list's length, every publish permission is already granted and no
                // login prompt is shown. Example: a one-entry publish list and a token that
                // includes it give 1 == 1.
                int grantedCount = 0;
                foreach (var perm in accessToken.Permissions)
                {
                    if (publishPermissions.Contains(perm))
                        grantedCount++;
                }

                if (grantedCount == publishPermissions.Count)
                {
                    authenticatedToPublish = true;
                    callback(true);
                    return;
                }

                // Otherwise asks for publish permissions and recounts on the new token. A
                // logged-in result still missing any of them marks the request rejected for this
                // user object. A failed login leaves both flags unchanged, so a later call prompts
                // again.
                FB.LogInWithPublishPermissions(publishPermissions, (result) =>
                {
                    if (FB.IsLoggedIn)
                    {
                        accessToken = result.AccessToken;
                        int ctr = 0;
                        foreach (var perm in accessToken.Permissions)
                        {
                            if (publishPermissions.Contains(perm))
                                ctr++;
                        }

                        if (ctr == publishPermissions.Count)
                        {
                            authenticatedToPublish = true;
                            callback(true);
                        }
                        else
                        {
                            rejectedPublishPermission = true;
                            callback(false);
                        }
                    }
                    else
                    {
                        callback(false);
                    }
                });
            }
        }
    }

    /// <summary>
    /// JSON shape of the app's achievement list that LoadAchievements parses; paging is
    /// deserialized but not followed.
    /// </summary>
    public class FBAchievements
    {
        public FBAchievement[] data { get; set; }
        public FBPaging paging { get; set; }

        public class FBPaging
        {
            public string next { get; set; }
            public string previous { get; set; }
        }

        public class FBAchievement
        {
            public DateTime createdTime { get; set; }
            public string id { get; set; }
            public string title { get; set; }
            public string type { get; set; }
            public Dictionary<string, int> context { get; set; }
            public Dictionary<string, string> data { get; set; }
        }
    }

    /// <summary>
    /// JSON shape of the user's earned achievements, read when removing one; each entry's
    /// data.achievement holds the id to match and the url that the DELETE call sends.
    /// </summary>
    public class FBAchieves
    {
        public FBAchieve[] data { get; set; }

        public class FBAchieve
        {
            public DateTime start_time { get; set; }
            public DateTime end_time { get; set; }
            public string type { get; set; }
            public string id { get; set; }
            public FBAchieveData data { get; set; }

            public class FBAchieveData
            {
                public int importance { get; set; }
                public FBAchievementData achievement { get; set; }

                public class FBAchievementData
                {
                    public string id { get; set; }
                    public string title { get; set; }
                    public string type { get; set; }
                    public string url { get; set; }
                }
            }
        }
    }

    private static Queue<Action> delayedActions { get; set; }

    /// <summary>
    /// Static, so the first successfully loaded list is shared by every instance and reused for the
    /// rest of the session.
    /// </summary>
    private static IAchievement[] cachedAchievements { get; set; }

    public ILocalUser localUser { get; private set; }

    #region Permission Checks
    /// <summary>
    /// Static and overwritten by each constructor call; the local user reads these lists when
    /// logging in and when checking publish rights.
    /// </summary>
    private static List<string> readPermissions { get; set; }
    private static List<string> publishPermissions { get; set; }
    #endregion

    /// <summary>
    /// Initializes the Facebook SDK if needed, then stores the permission lists before creating the
    /// local user that reads them.
    /// </summary>
    public FacebookSocialPlatform(List<string> readPermissions, List<string> publishPermissions)
    {
        if (!FB.IsInitialized)
            FB.Init();

        FacebookSocialPlatform.readPermissions = readPermissions;
        FacebookSocialPlatform.publishPermissions = publishPermissions;

        localUser = new FacebookSocialUser();
    }

    /// <summary>
    /// Delegates to the given user, so the outcome depends entirely on that user's own
    /// Authenticate, such as localUser's.
    /// </summary>
    public void Authenticate(ILocalUser user, Action<bool> callback)
    {
        user.Authenticate(callback);
    }

    /// <summary>
    /// Achievements are imported via the Facebook app dashboard. We can use this platform 
    /// to write achievement data and report progress.
    /// </summary>
    public IAchievement CreateAchievement()
    {
        return new FacebookPlatformAchievement();
    }

    /// <summary>
    /// At the moment of writing, there is no way to implement leaderboards for Facebook.
    /// </summary>
    public ILeaderboard CreateLeaderboard()
    {
        return null;
    }

    /// <summary>
    /// Leaderboards are unsupported, so no loading will ever occur.
    /// </summary>
    public bool GetLoading(ILeaderboard board)
    {
        return false;
    }

    /// <summary>
    /// The Facebook platform does not support achievement description.
    /// </summary>
    public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
    {
        callback(null);
    }

    public void LoadAchievements(Action<IAchievement[]> callback)
    {
        // After the first successful load, results come from the cache. Failures are not cached,
        // so a later call sends the request again.
        if (cachedAchievements != null)
        {
            callback(cachedAchievements);
            return;
        }

        // Reads the app's achievement types from the single page requested with limit 1000. Each
        // type is wrapped as an uncompleted achievement whose lastReportedDate is the type's
        // creation time.
        FB.API(string.Format("{0}/achievements?limit=1000", FB.AppId), HttpMethod.GET, (FacebookDelegate<IGraphResult>)(result =>
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                FBAchievements achievements = JsonConvert.DeserializeObject<FBAchievements>(result.RawResult);
                IAchievement[] list = new IAchievement[achievements.data.Length];
                for (int i = 0; i < achievements.data.Length; ++i)
                {
                    list[i] = new FacebookPlatformAchievement
                    {
                        completed = false,
                        percentCompleted = 0d,
                        hidden = false,
                        id = achievements.data[i].id,
                        lastReportedDate = achievements.data[i].createdTime
                    };
                }

                cachedAchievements = list;

                callback(list);
            }
            else
            {
                // An error yields an empty array rather than null.
                callback(new IAchievement[0]);
            }
        }), null);
    }

    public void LoadFriends(ILocalUser user, Action<bool> callback)
    {
        // Delegates to the user; for the Facebook local user this always reports false.
        user.LoadFriends(callback);
    }

    /// <summary>
    /// The game's leaderboard system is not supported by the Facebook platform.
    /// Calling any overload of LoadScores will always invoke the callback with false or null
    /// to signify "no scores found"
    /// </summary>
    public void LoadScores(ILeaderboard board, Action<bool> callback)
    {
        // Unsupported
        callback(false);
    }

    /// <summary>
    /// Loads player scores as an IScore[] for facebook. Always invokes callback with null parameter; can't load scores
    /// from facebook.
    /// </summary>
    public void LoadScores(string leaderboardID, Action<IScore[]> callback)
    {
        // This is unsupported
        callback(null);
    }

    public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
    {
        // We will most likely not need this
        callback(null);
    }

    /// <summary>
    /// Reports an achievement's progress to the Facebook platform.
    /// </summary>
    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        // facebook only supports full unlocks.
        if (progress > 0 && progress < 100)
        {
            // Partial progress is acknowledged as success with no request sent, so 50 returns true
            // at once; only 0 and values outside the open range 0 to 100 reach Facebook.
            callback(true);
            return;
        }

        // localUser is only ever set in the constructor, to a FacebookSocialUser, so this cast
        // matches it.
        var facebookUser = (FacebookSocialUser)localUser;
        facebookUser.AuthenticatePublishing((publishing) =>
        {
            if (!publishing)
            {
                Debug.LogError("Unable to get publishing permissions");
                callback(false);
                return;
            }

            // Progress 0 removes the achievement. The user's earned list is fetched, the entry
            // with this id supplies its url, and that url is sent in a DELETE. If the user has not
            // earned it, the callback gets false and nothing is deleted.
            if(progress == 0)
            {
                //Remove Achievement
                FB.API(string.Format("me/achievements?limit=1000"), HttpMethod.GET, (result) =>
                {
                    if (string.IsNullOrEmpty(result.Error))
                    {
                        FBAchieves fbAchieves = JsonConvert.DeserializeObject<FBAchieves>(result.RawResult);

                        string achievementURL = string.Empty;
                        for(int i = 0; i < fbAchieves.data.Length; i++)
                        {
                            if(fbAchieves.data[i].data.achievement.id == achievementID)
                            {
                                achievementURL = fbAchieves.data[i].data.achievement.url;
                                break;
                            }
                        }

                        if(string.IsNullOrEmpty(achievementURL))
                        {
                            callback(false);
                            return;
                        }

                        WWWForm form = new WWWForm();
                        form.AddField("achievement", achievementURL);
                        FB.API("me/achievements", HttpMethod.DELETE, (graphResult) =>
                        {
                            if (string.IsNullOrEmpty(graphResult.Error))
                            {
                                callback(true);
                            }
                            else
                            {
                                Debug.LogError(graphResult.Error);
                                callback(false);
                            }
                        }, form);

                    }
                    else
                    {
                        callback(false);
                    }
                }, null);
            } else
            {
                // Any other value, 100 and above and also negatives, posts the achievement id as a
                // full unlock.
                WWWForm form = new WWWForm();
                form.AddField("achievement", achievementID);
                FB.API("me/achievements", HttpMethod.POST, (graphResult) =>
                {
                    if (string.IsNullOrEmpty(graphResult.Error))
                    {
                        callback(true);
                    }
                    else
                    {
                        Debug.LogError(graphResult.Error);
                        callback(false);
                    }
                }, form);
            }
        });
    }

    /// <summary>
    /// Posts the score, narrowed to int, to me/scores. The board name is not sent, and no
    /// publish-permission check is made first.
    /// </summary>
    public void ReportScore(long score, string board, Action<bool> callback)
    {
        var wwwForm = new WWWForm();
        wwwForm.AddField("score", (int)score);
        FB.API("me/scores", HttpMethod.POST, (graphResult) =>
        {
            if (string.IsNullOrEmpty(graphResult.Error))
            {
                callback(true);
            }
            else
            {
                Debug.LogError(graphResult.Error);
                callback(false);
            }
        }, wwwForm);
    }

    /// <summary>
    /// The Facebook platform does not have access to in-facebook achievement UI
    /// </summary>
    public void ShowAchievementsUI()
    {
        Debug.Log("Achievement UI not supported with Facebook");
    }

    /// <summary>
    /// The Facebook platform does not have native leaderboard UI. The game
    /// expects to implement their own UI separate from Facebook.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        Debug.Log("Leaderboard UI not supported with Facebook");
    }
}
