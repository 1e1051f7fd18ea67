// Stand-in for the OneSignal SDK: push notifications are not available; nothing is sent anywhere and the
// device never registers (ids come back null).
using System.Collections.Generic;

public class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public delegate void IdsAvailable(string playerID, string pushToken);

    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);

    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate, bool autoRegister)
    {
    }

    public static void EnableInAppAlertNotification(bool enable)
    {
    }

    public static void SendTag(string key, string value)
    {
    }

    public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate)
    {
        // The callback runs at once with null ids, whereas OneSignal calls it later, once the
        // device has registered.
        inIdsAvailableDelegate(null, null);
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess inOnPostNotificationSuccess, OnPostNotificationFailure inOnPostNotificationFailure)
    {
    }

    public static void ClearOneSignalNotifications()
    {
    }

    public static void SendPurchase(decimal amount)
    {
    }
}
