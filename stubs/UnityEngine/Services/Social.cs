// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): Social and the social platform
// interfaces. The default platform is plain: nobody is signed in and every request answers false/empty.
using System;

namespace UnityEngine
{
    public static class Social
    {
        private static SocialPlatforms.ISocialPlatform s_Active;

        public static SocialPlatforms.ISocialPlatform Active
        {
            get { return s_Active ?? (s_Active = new SocialPlatforms.Local()); }
            set { s_Active = value; }
        }

        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }

        public static void LoadUsers(string[] userIDs, Action<SocialPlatforms.IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void LoadAchievementDescriptions(Action<SocialPlatforms.IAchievementDescription[]> callback) { Active.LoadAchievementDescriptions(callback); }
        public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
        public static SocialPlatforms.ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
        public static SocialPlatforms.IAchievement CreateAchievement() { return Active.CreateAchievement(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }

    public interface IAchievement
    {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; set; }
        string title { get; }
        Texture2D image { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        bool hidden { get; }
        int points { get; }
    }

    public interface IScore
    {
        void ReportScore(Action<bool> callback);
        string leaderboardID { get; set; }
        long value { get; set; }
        DateTime date { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        bool loading { get; }
        string id { get; set; }
        IScore localUserScore { get; }
        uint maxRange { get; }
        IScore[] scores { get; }
        string title { get; }
    }

    public enum UserState
    {
        Online = 0,
        OnlineAndAway = 1,
        OnlineAndBusy = 2,
        Offline = 3,
        Playing = 4
    }

    // The platform Social.Active gives by default: not signed in, nothing is sent anywhere.
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_User = new LocalUser();

        public ILocalUser localUser { get { return m_User; } }
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { if (callback != null) callback(new IAchievementDescription[0]); }
        public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
        /// <summary>
        /// Gives null, unlike Unity's Local platform, which returns a new achievement object.
        /// </summary>
        public IAchievement CreateAchievement() { return null; }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) { if (callback != null) callback(new IScore[0]); }
        /// <summary>
        /// Gives null, unlike Unity's Local platform, which returns a new leaderboard object.
        /// </summary>
        public ILeaderboard CreateLeaderboard() { return null; }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
        public void Authenticate(ILocalUser user, Action<bool> callback) { if (callback != null) callback(false); }
        public void LoadFriends(ILocalUser user, Action<bool> callback) { if (callback != null) callback(false); }
        public void LoadScores(ILeaderboard board, Action<bool> callback) { if (callback != null) callback(false); }
        public bool GetLoading(ILeaderboard board) { return false; }

        private sealed class LocalUser : ILocalUser
        {
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return UserState.Offline; } }
            public Texture2D image { get { return null; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            public bool authenticated { get { return false; } }
            public bool underage { get { return false; } }
            /// <summary>
            /// Sign-in always fails here, unlike Unity's Local platform, which signs in a local
            /// test user and calls back with true.
            /// </summary>
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
            public void LoadFriends(Action<bool> callback) { if (callback != null) callback(false); }
        }
    }
}
