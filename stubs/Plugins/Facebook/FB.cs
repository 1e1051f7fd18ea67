// Stand-in for the Facebook SDK (Facebook.Unity): Facebook is not available. Init leaves it uninitialized,
// log-ins answer not logged in, and Graph API calls answer with an error; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        private const string NotAvailable = "Facebook is not available";

        public static string AppId
        {
            get { return string.Empty; }
        }

        public static bool IsInitialized
        {
            get { return false; }
        }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        /// <summary>
        /// onInitComplete is ignored and never called here, unlike the Facebook SDK, which calls it
        /// once initialization finishes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                // The callback runs at once, inside this call, unlike the SDK, which calls it
                // later.
                callback(new LoginResult(NotAvailable));
            }
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new LoginResult(NotAvailable));
            }
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            if (callback != null)
            {
                callback(new GraphResult(NotAvailable));
            }
        }
    }
}
