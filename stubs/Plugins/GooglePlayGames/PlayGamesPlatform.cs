// Stand-in for Google Play Games (GooglePlayGames): Play Games is not available; nobody is signed in and
// nothing is reported anywhere. Activate leaves Social.Active on Unity's default platform, which is not signed in.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return instance;
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        public void SignOut()
        {
        }
    }
}
