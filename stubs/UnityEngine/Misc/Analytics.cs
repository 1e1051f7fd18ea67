// Stand-in for the Unity engine (UnityEngine.Analytics): Analytics; plain: nothing is sent anywhere.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled { get; set; }

        public static AnalyticsResult CustomEvent(string customEventName) { return AnalyticsResult.NotInitialized; }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.NotInitialized; }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency) { return AnalyticsResult.NotInitialized; }
    }

    public enum AnalyticsResult
    {
        Ok = 0,
        NotInitialized = 1,
        AnalyticsDisabled = 2
    }
}
