using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Newtonsoft.Json;

public static class SocialManager {

    public static bool IsLoggedIntoSocial { get; private set; }
    public static ThirdPartyIdentifiers ActiveNetwork { get; private set; }

    private const string PREFERRED_NETWORK = "PREF_PREFERRED_SOCIAL_NETWORK";

    private static List<string> FACEBOOK_READ_PERMISSIONS = new List<string>() {
            "public_profile",
            "user_friends"
    };
    private static List<string> FACEBOOK_PUBLISH_PERMISSIONS = new List<string>() {
            "publish_actions"
    };

    private static Dictionary<int, int> queuedAchievements = new Dictionary<int, int>();

    private static readonly object saveLock = new object();
    private static int saveSequence = 0;
    private static int lastWrittenSequence = 0;

    public static void Init()
    {
        //Load Queued Achievements 
        LoadPeristantData(false);

        //iOS initializes automatically using the plist for Facebook
#if !UNITY_IOS
        FB.Init(FB.ActivateApp);
#endif

        //Assume Guest until we hear otherwise/set the value
        ActiveNetwork = ThirdPartyIdentifiers.Guest;

        Game.Subscribe(GameEvent.LoginSocial, OnLoginSocial, Game.Instance);
        Game.Subscribe(GameEvent.LogoutSocial, OnLogoutSocial, Game.Instance);
        Game.Subscribe(GameEvent.LoginSocialSuccess, OnLoginSocialSuccess, Game.Instance);
        Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged, Game.Instance);

        // Default to Google
        ThirdPartyIdentifiers anonNetwork = GetPreferredNetwork();

        if (anonNetwork != ThirdPartyIdentifiers.Guest)
            Game.BroadcastMessage(GameEvent.LoginSocial).SetData(anonNetwork);
    }

    public static void SetPreferredNetwork(ThirdPartyIdentifiers network)
    {
        PlayerPrefs.SetInt(PREFERRED_NETWORK, (int)network);
    }

    public static void ReportAchievementProgress(AchievementData data, int increment)
    {
        if (!IsLoggedIntoSocial)
        {
            if (!queuedAchievements.ContainsKey(data.id))
            {
                queuedAchievements.Add(data.id, increment);
            }
            else queuedAchievements[data.id] += increment;

            SavePersistantData();
            return;
        }

        string platformId = string.Empty;
        data.platformIdentifiers.TryGetValue(ActiveNetwork, out platformId);
        if (ActiveNetwork == ThirdPartyIdentifiers.Google && data.isIncremental)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(platformId, increment, (bool success) => { });
            return;
        }

        if (!string.IsNullOrEmpty(platformId))
            Social.Active.ReportProgress(platformId, Game.playerData.GetAchievementPercentage(data), (bool success) => { });
    }

    #region Private / Helper Functions

    private static ThirdPartyIdentifiers GetPreferredNetwork()
    {
        ThirdPartyIdentifiers socialNetwork = ThirdPartyIdentifiers.Google;
        int network = PlayerPrefs.GetInt(PREFERRED_NETWORK, -1);
        if (network == -1)
        {
            socialNetwork = ThirdPartyIdentifiers.Google;
        }
        else
        {
            socialNetwork = (ThirdPartyIdentifiers)network;
        }

        return socialNetwork;
    }

    private static void OnLoginSocial(GameMessage msg)
    {
        IsLoggedIntoSocial = false;
        ActiveNetwork = ThirdPartyIdentifiers.Guest;
        var network = msg.Get<ThirdPartyIdentifiers>();
        switch (network)
        {
            case ThirdPartyIdentifiers.Facebook:
                Social.Active = new FacebookSocialPlatform(FACEBOOK_READ_PERMISSIONS, FACEBOOK_PUBLISH_PERMISSIONS);
                break;
            case ThirdPartyIdentifiers.Google:
                PlayGamesClientConfiguration clientConfig = new PlayGamesClientConfiguration.Builder()
                    .Build();
                PlayGamesPlatform.InitializeInstance(clientConfig);
                PlayGamesPlatform.Activate();
                break;
            case ThirdPartyIdentifiers.Guest:
            default:
                break;
        }

        List<Action> onSuccessCopy = new List<Action>(msg.onSuccessActions);
        List<Action> onFailureCopy = new List<Action>(msg.onFailureActions);

        Action onSuccessWrapper = () =>
        {
            for (int i = 0; i < onSuccessCopy.Count; i++)
            {
                try {
                    onSuccessCopy[i]();
                }
                catch
                {
                }
            }
        };

        Action onFailureWrapper = () =>
        {
            for (int i = 0; i < onFailureCopy.Count; i++)
            {
                try {
                    onFailureCopy[i]();
                }
                catch {
                }
            }
        };
        //Verify the user is actually loggied into Facebook/Google Services
        AuthenticateWithThirdParty(network, onSuccessWrapper, onFailureWrapper);
    }

    private static void OnLoginSocialSuccess(GameMessage msg)
    {
        var network = msg.Get<ThirdPartyIdentifiers>();

        SetPreferredNetwork(network);

        IsLoggedIntoSocial = true;
        ActiveNetwork = network;

        //Log the success to analytics
        Game.BroadcastMessage(GameEvent.LogAnalyticsEvent)
            .SetData(AnalyticsEvent.SocialLoginSuccess)
            .SetData(network);

        ReportQueuedAchievements();
     }

    private static void OnLogoutSocial(GameMessage msg)
    {
        IsLoggedIntoSocial = false;
        PlayGamesPlatform.Instance.SignOut();
        if (Social.Active is FacebookSocialPlatform)
        {
            FB.LogOut();
        }
    }

    private static void OnGameStateChanged(GameMessage msg)
    {
        var state = msg.Get<GameState>();
        switch (state)
        {
            //Report achievements that might be earned while not in game. 
            //Such as in the armory, or mission boriefing
            case GameState.ArmoryMainMenuState:
            case GameState.ArmoryUpgradeState:
            case GameState.ArmoryResearchState:
            case GameState.MissionBriefingState:
            case GameState.PostGameState:
                ReportQueuedAchievements();
                break;
            default:
                break;
        }
    }

    private static void AuthenticateWithThirdParty(ThirdPartyIdentifiers network, Action onSuccess = null, Action onFailure = null)
    {
        if (Social.Active != null && Social.Active.localUser != null)
            {
                Time.timeScale = 0.0f;
                Social.Active.localUser.Authenticate((bool success) => {
                    Time.timeScale = 1.0f;
                    Debug.LogFormat("Authentication with network {0} result: {1}", network, success);
                    if (success)
                    {
                        Game.deviceIdentifier = Social.Active.localUser.id;
                        if(Game.playerData != null)
                        {
                            Game.playerData.thirdPartyIdentifiers.AddOrUpdate(network, Social.Active.localUser.id);
                            Game.SaveGame(false);
                        }

                        Game.BroadcastMessage(GameEvent.LoginSocialSuccess).SetData(network).SetData(Social.Active.localUser.id);

                        if (onSuccess != null)
                            onSuccess();
                    } else
                    {
                        if (onFailure != null)
                            onFailure();
                    }
                });
            }
        }
    private static void ReportQueuedAchievements()
    {
        if (!IsLoggedIntoSocial)
            return;

        LoadPeristantData(true);
        foreach(KeyValuePair<int, int> entry in queuedAchievements)
        {
            AchievementData achieveData = null;
            if (Game.dataModel.achievements.TryGetValue(entry.Key, out achieveData))
            {
                ReportAchievementProgress(achieveData, entry.Value);
            }
        }
        queuedAchievements.Clear();
    }

    private static void SavePersistantData()
    {
        var savePath = QUEUED_STORAGE_PATH;

        PooledDictionary<int, int> copy = PooledDictionary<int, int>.Get();
        //Threading issues occur when modifying the dictionary while saving, make a copy 
        copy.AddAllKVPFrom(queuedAchievements);
        int seq = Interlocked.Increment(ref saveSequence);

        ThreadPool.QueueUserWorkItem((state) =>
        {
            try
            {
                lock (saveLock)
                {
                    if (seq > lastWrittenSequence)
                    {
                        var notifToString = JsonConvert.SerializeObject(copy, Formatting.None);
                        File.WriteAllBytes(savePath, Crypto.Encrypt(System.Text.Encoding.UTF8.GetBytes(notifToString)));
                        lastWrittenSequence = seq;
                    }
                }
                copy.ReturnToPool();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

        });
    }

    private static void LoadPeristantData(bool delete)
    {
        try
        {
            if (File.Exists(QUEUED_STORAGE_PATH))
            {
                string notifJson = System.Text.Encoding.UTF8.GetString(Crypto.Decrypt(File.ReadAllBytes(QUEUED_STORAGE_PATH)));
                //QueuedAchievements gets wiped on deserialization
                queuedAchievements = JsonConvert.DeserializeObject<Dictionary<int, int>>(notifJson);

                if (delete)
                    File.Delete(QUEUED_STORAGE_PATH);
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    private static string QUEUED_STORAGE_PATH
    {
        get { return Application.persistentDataPath + "/socialQueue.dat"; }
    }

    #endregion
}
