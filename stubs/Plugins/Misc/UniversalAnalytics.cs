// Stand-in for the Universal Analytics (Google Analytics) plug-in: takes the hits and sends nothing anywhere.
public static class UniversalAnalytics
{
    public static bool queueLogs;

    public static void Initialize(string trackingID, string appName, string appVersion, string clientID, bool gatherSystemInfo)
    {
    }

    public static void StartSessionOnNextHit()
    {
    }

    public static void EndSessionOnNextHit()
    {
    }

    public static void LogEvent(string category, string action, string label = null, int value = -1)
    {
    }

    public static void LogException(string description, bool isFatal)
    {
    }

    public static void LogScreenView(string screenName)
    {
    }

    public static void LogTiming(string category, string variable, int timeMs)
    {
    }

    public static void LogTransaction(string transactionID, string affiliation, string itemName, string itemSKU, string itemCategory, decimal price, string currencyCode)
    {
    }
}
