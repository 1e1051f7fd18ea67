using System.Collections.Generic;
using System;
using UnityEngine;
public static class PushNotificationManager
{
    private const string ONESIGNAL_APP_ID = "YOUR_ONESIGNAL_APP_ID";
    private const string GOOGLE_FIREBASE_ID = "YOUR_GOOGLE_PROJECT_NUMBER";

    public static string NotificationUserId { get; private set; }

    /// <summary>
    /// Must run before any scheduling call; the IAP subscription and the version tag both depend on
    /// the SDK being initialised first.
    /// </summary>
    public static void Init()
    {
        OneSignal.Init(ONESIGNAL_APP_ID, GOOGLE_FIREBASE_ID, HandleNotification, true);
        OneSignal.EnableInAppAlertNotification(true);
        OneSignal.SendTag("Version", Game.buildInfo.versionNumber);
        Game.Subscribe(GameEvent.IAP_ItemPurchaseCompleted, OnIAPCompleted);
        // The id arrives asynchronously, so NotificationUserId stays null until this callback
        // fires.
        OneSignal.GetIdsAvailable((userId, pushToken) => {
            NotificationUserId = userId;           
        });
    }

    public static void SchedulePushNotification(DateTime time, string header, string content)
    {
        //Have to request this in call, because the onesignal service was failing to respond, and we'd get back a nul 
        //player id, that being said, if a notification is being triggered / scheduled, we've already gone through a registration process
        OneSignal.GetIdsAvailable((userId, pushToken) =>{
            NotificationUserId = userId;
            // A null push token means the device never registered, so no remote notification is
            // posted.
            if (pushToken != null)
            {
                Dictionary<string, object> optionalData = new Dictionary<string, object>();
                optionalData["headings"] = new Dictionary<string, string>() { { "en", header } };
                optionalData["contents"] = new Dictionary<string, string>() { { "en", content } };
                optionalData["include_player_ids"] = new List<string>() { userId };
                // Converted to UTC first so the send time does not shift with the device time
                // zone.
                optionalData["send_after"] = time.ToUniversalTime().ToString("U");

                OneSignal.PostNotification(
                    optionalData,
                    (Dictionary<string, object> responseSuccess) =>
                {
                    Debug.LogFormat("Push notification success. Response: {0}", responseSuccess);
                }, (Dictionary<string, object> responseFailure) =>
                {
                    Debug.LogFormat("Push notification failure. Response: {0}", responseFailure);
                });
            }
            else
            {
                Debug.LogWarning("Device did not register to recieve notifications, using local notification");
            }
        });
    }

    public static void ClearNotifications()
    {
        OneSignal.ClearOneSignalNotifications();
    }

    static void OnIAPCompleted(GameMessage msg)
    {
        // The purchased item's id travels in the message data and is turned into a price here.
        OneSignal.SendPurchase(Game.Instance.GetItemPrice(msg.Get<string>()));
    }

    // Called when your app is in focus and a notificaiton is recieved.
    // The name of the method can be anything as long as the signature matches.
    // Method must be static or this object should be marked as DontDestroyOnLoad
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
    }
}
