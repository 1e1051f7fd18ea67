/*
 * Turns game analytics messages into UniversalAnalytics calls. The constructor subscribes
 * OnAnalyticsEvent to GameEvent.AnalyticsEvent with itself as owner and hooks Unity's log callback
 * so that exceptions are reported. Shutdown ends the session and then undoes both hooks. Each
 * message holds an AnalyticsEvent followed by its arguments. OnAnalyticsEvent reads them in that
 * order and passes them to a public method, which turns them into category, action, label and
 * optional value fields. Exceptions thrown inside its switch are caught and written to GLog rather
 * than passed back to the caller.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using System;

public class GoogleAnalyticsProvider : IRBAnalyticsProvider
{
    /// <summary>
    /// Category, action and label strings are sent exactly as written, so changing any of them
    /// splits the reported data under a new name.
    /// </summary>
    private const string GOOGLE_CATEGORY_APPLICATION = "Application";
    private const string GOOGLE_CATEGORY_CHARACTER = "Character";
    private const string GOOGLE_CATEGORY_MISSION = "Mission";
    private const string GOOGLE_CATEGORY_MENUS = "Menus";
    private const string GOOGLE_CATEGORY_TRANSACTION = "Transaction";
    private const string GOOGLE_CATEGORY_FUNNEL = "Funnel";
    private const string GOOGLE_CATEGORY_ACHIEVEMENT = "Achievement";
    private const string GOOGLE_CATEGORY_ITEM_GENERATION = "Item Generated";

    private const string GOOGLE_ACTION_OPENED = "Opened";
    private const string GOOGLE_ACTION_CLOSED = @"Closed";
    private const string GOOGLE_MISSION_ACTION_QUEUED = "Queued";
    private const string GOOGLE_MISSION_ACTION_STARTED = "Started";
    private const string GOOGLE_MISSION_ACTION_ENDED = "Ended";
    private const string GOOGLE_MISSION_ACTION_QUIT = "Quit";
    private const string GOOGLE_ACTION_ACHIEVEMENT_UNLOCKED = "Achievement Unlocked";

    private const string GOOGLE_MISSION_ACTION_GENERATED_ROOM = "Generated Room";
    private const string GOOGLE_MISSION_ACTION_GENERATION_SUCCESS = "Generation Success";
    private const string GOOGLE_MISSION_ACTION_GENERATION_FAILED = "Generation Failed";

    private const string GOOGLE_CHARACTER_ACTION_SELECTEDCHARACTER = "Selected Character";
    private const string GOOGLE_CHARACTER_ACTION_SKIN_PREVIEWED = "Skin Previewed";
    private const string GOOGLE_CHARACTER_ACTION_ABILITY_USED = "Ability Used";
    private const string GOOGLE_CHARACTER_ACTION_REVIVED = "Revived";
    private const string GOOGLE_CHARACTER_ACTION_KILLED = "Killed";
    private const string GOOGLE_TRANSACTION_ACTION_PURCHASED = "Purchased";
    private const string GOOGLE_ACTION_STARTED = "Started";
    private const string GOOGLE_ACTION_CANCELLED = "Cancelled";
    private const string GOOGLE_ACTION_COMPLETED = "Completed";
    private const string GOOGLE_ACTION_SOCIAL_LOGIN = "Social Login";

    private const string GOOGLE_LABEL_PAID = "Paid";
    private const string GOOGLE_LABEL_UNPAID = "Free";

    private const string GOOGLE_MISSION_LABEL_BALANCED = "Balanced";
    private const string GOOGLE_MISSION_LABEL_UNBALANCED = "Unbalanced";
    private const string GOOGLE_MISSION_LABEL_COMPLETED = "Balanced";
    private const string GOOGLE_MISSION_LABEL_FAILED = "Unbalanced";

    public GoogleAnalyticsProvider()
    {
        // Stays on for the provider's lifetime; Shutdown sets it back to false.
        UniversalAnalytics.queueLogs = true;
        Game.Subscribe(GameEvent.AnalyticsEvent, OnAnalyticsEvent, this, -1000);
        // Unity raises this for every log message, but the handler forwards only exceptions.
        Application.logMessageReceived += Application_logMessageReceived;
    }

    /// <summary>
    /// Calls EndSession directly rather than by message and then removes both hooks the constructor
    /// added; each call logs another Application/Closed event.
    /// </summary>
    public void Shutdown()
    {
        UniversalAnalytics.queueLogs = false;
        EndSession();
        Game.UnsubscribeAll(this);
        Application.logMessageReceived -= Application_logMessageReceived;
    }

    ~GoogleAnalyticsProvider()
    {
    }

    private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            // Keeps the condition in full and only the last 100 characters of the trace. For
            // example, a 250-character trace is cut to its characters 150 to 249, and a trace of
            // 100 or fewer characters passes whole.
            string exceptionLog = string.Format("{0}\n{1}", condition, (stackTrace.Length > 100) ? stackTrace.Substring(stackTrace.Length - 100, 100) : stackTrace);
            UniversalAnalytics.LogException(exceptionLog, false);
        }
    }

    /// <summary>
    /// Routes one message to its handler by event type; the sender must write the arguments in the
    /// same order and with the same types as each case reads them.
    /// </summary>
    private void OnAnalyticsEvent(GameMessage msg)
    {
        // The event type is read before the try block, so only failures after this point reach the
        // catch below.
        AnalyticsEvent eventType = msg.Get<AnalyticsEvent>();
        try
        {
            switch (eventType)
            {
                case AnalyticsEvent.Initialize:
                    // C# evaluates arguments left to right, so the four strings are read as
                    // tracking id, application name, version and client id, and the bool comes
                    // last.
                    Initialize(msg.Get<string>(), msg.Get<string>(), msg.Get<string>(), msg.Get<string>(), msg.Get<bool>());
                    break;
                case AnalyticsEvent.StartSession:
                    StartSession();
                    break;
                case AnalyticsEvent.EndSession:
                    EndSession();
                    break;
                case AnalyticsEvent.MenuOpened:
                    MenuOpened(msg.Get<Menu>());
                    break;
                case AnalyticsEvent.MenuClosed:
                    MenuClosed(msg.Get<Menu>());
                    break;
                case AnalyticsEvent.QueuedForMission:
                    QueuedForMission(msg.Get<string>(), msg.Get<bool>());
                    break;
                case AnalyticsEvent.UnitChosenForMission:
                    UnitChosenForMission(msg.Get<UnitData>());
                    break;
                case AnalyticsEvent.SkinPreviewed:
                    SkinPreviewed(msg.Get<UnitData>(), msg.Get<SkinData>());
                    break;
                case AnalyticsEvent.MissionStarted:
                    MissionStarted(msg.Get<string>(), msg.Get<bool>());
                    break;
                case AnalyticsEvent.AbilityUsed:
                    AbilityUsed(msg.Get<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility>(), msg.Get<UnitData>());
                    break;
                case AnalyticsEvent.UnitRevived:
                    UnitRevived(msg.Get<bool>());
                    break;
                case AnalyticsEvent.UnitKilled:
                    UnitKilled(msg.Get<UnitData>());
                    break;
                case AnalyticsEvent.ItemPurchased:
                    ItemPurchased(msg.Get<PurchasableItem>(), msg.Get<CurrencyType>());
                    break;
                case AnalyticsEvent.IAPStarted:
                    IAPStarted(msg.Get<string>());
                    break;
                case AnalyticsEvent.IAPCancelled:
                    IAPCancelled(msg.Get<string>());
                    break;
                case AnalyticsEvent.IAPCompleted:
                    IAPCompleted(msg.Get<ReceiptValidation>());
                    break;
                case AnalyticsEvent.FunnelEventStarted:
                    FunnelEventStarted(msg.Get<FunnelEvent>());
                    break;
                case AnalyticsEvent.FunnelEventCompleted:
                    FunnelEventCompleted(msg.Get<FunnelEvent>());
                    break;
                case AnalyticsEvent.RoomGenerated:
                    RoomGenerated(msg.Get<String>());
                    break;
                case AnalyticsEvent.RoomGenerationSuccess:
                    RoomGenerationSuccess(msg.Get<string>(), msg.Get<int>());
                    break;
                case AnalyticsEvent.RoomGenerationFailed:
                    RoomGenerationFailed(msg.Get<string>(), msg.Get<string>());
                    break;
                case AnalyticsEvent.QuitMission:
                    QuitMission(msg.Get<string>(), msg.Get<string>());
                    break;
                case AnalyticsEvent.Timing:
                    Timing(msg.Get<string>(), msg.Get<string>(), msg.Get<int>());
                    break;
                case AnalyticsEvent.AchievementUnlocked:
                    AchievementUnlocked(msg.Get<AchievementData>());
                    break;
                case AnalyticsEvent.SocialLoginSuccess:
                    SocialLoginSuccess(msg.Get<TorlaNex.RocketBoy.Contracts.ThirdPartyIdentifiers>());
                    break;
				case AnalyticsEvent.ItemGenerated:
                    ItemGenerated(msg.Get<LootedItem>());
                     break;
                default:
                    // An event type without a case throws here and is caught below, so it appears
                    // only in the log.
                    throw new NotImplementedException(string.Format("Unknown AnalyticsEvent {0}", eventType));
            }
        }
        catch (Exception ex)
        {
            // The exception is logged, followed by a generic line; the event is dropped and
            // nothing is rethrown.
            GLog.LogException(ex);
            GLog.LogError("Error parsing AnalyticEvent data");
        }
    }

    public void Initialize(string trackingId, string applicationName, string applicationVersion, string clientId, bool gatherSystemInfo)
    {
        UniversalAnalytics.Initialize(trackingId, applicationName, applicationVersion, clientId, gatherSystemInfo);
    }

    public void StartSession()
    {
        UniversalAnalytics.StartSessionOnNextHit();
        // The Opened event is the next hit after the session-start request above.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_APPLICATION, GOOGLE_ACTION_OPENED);
    }

    public void EndSession()
    {
        UniversalAnalytics.EndSessionOnNextHit();
        // The Closed event is the next hit after the session-end request above.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_APPLICATION, GOOGLE_ACTION_CLOSED);
    }

    public void MenuOpened(Menu menu)
    {
        // The menu's runtime class name serves as both screen name and label, so renaming a menu
        // class changes what is reported for it.
        UniversalAnalytics.LogScreenView(menu.GetType().Name);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MENUS, GOOGLE_ACTION_OPENED, menu.GetType().Name);
    }

    public void MenuClosed(Menu menu)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MENUS, GOOGLE_ACTION_CLOSED, menu.GetType().Name);
    }

    public void UnitChosenForMission(UnitData unit)
    {
        // Sends value 1 for each pick, labelled with the unit's name.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_CHARACTER, GOOGLE_CHARACTER_ACTION_SELECTEDCHARACTER, unit.name, 1);
    }

    public void SkinPreviewed(UnitData unit, SkinData skin)
    {
        // For example, unit "Knight" with skin "Gold" gives the label "Knight - Skin: Gold".
        string label = string.Format("{0} - Skin: {1}", unit.name, skin.name);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_CHARACTER, GOOGLE_CHARACTER_ACTION_SKIN_PREVIEWED, label, 1);
    }

    public void SocialLoginSuccess(ThirdPartyIdentifiers network)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_APPLICATION, GOOGLE_ACTION_SOCIAL_LOGIN, network.ToString());
    }

    public void QueuedForMission(string missionName, bool paidForMission)
    {
        // For example, a paid queue for "Caves" gives the label "Caves - Paid"; an unpaid one
        // gives "Caves - Free".
        string label = string.Format("{0} - {1}", missionName, paidForMission ? GOOGLE_LABEL_PAID : GOOGLE_LABEL_UNPAID);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_MISSION_ACTION_QUEUED, label, 1);
    }

    public void MissionStarted(string missionName, bool balancedParty)
    {
        // The label adds Balanced or Unbalanced according to balancedParty, for example "Caves -
        // Balanced".
        string label = string.Format("{0} - {1}", missionName, balancedParty ? GOOGLE_MISSION_LABEL_BALANCED : GOOGLE_MISSION_LABEL_UNBALANCED);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_ACTION_STARTED, label, 1);
    }

    public void AbilityUsed(TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility ability, UnitData synergizedWith)
    {
        string label = ability.name;
        // With no partner unit the label is just the ability name; otherwise it reads, for
        // example, "Dash - Knight".
        if (synergizedWith != null)
        {
            label += " - " + synergizedWith.name;
        }
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_CHARACTER, GOOGLE_CHARACTER_ACTION_ABILITY_USED, label);
    }

    public void UnitRevived(bool paidRevive)
    {
        // The label is only Paid or Free; no unit is named.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_CHARACTER, GOOGLE_CHARACTER_ACTION_REVIVED, paidRevive ? GOOGLE_LABEL_PAID : GOOGLE_LABEL_UNPAID);
    }

    public void UnitKilled(UnitData unit)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_CHARACTER, GOOGLE_CHARACTER_ACTION_KILLED, unit.name);
    }

    public void RoomGenerated(String roomName)
    {
        // Unity appends "(Clone)" to instantiated copies. Removing every occurrence groups the
        // copies of one prefab under one label, so "Hall(Clone)" is sent as "Hall".
        roomName = roomName.Replace("(Clone)", string.Empty);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_MISSION_ACTION_GENERATED_ROOM, roomName, 1);
    }

    public void RoomGenerationSuccess(string missionName, int roomCount)
    {
        // The room count goes in the value field, not in the label.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_MISSION_ACTION_GENERATION_SUCCESS, missionName, roomCount);
    }

    public void RoomGenerationFailed(string missionName, string exception)
    {
        // The exception text is joined into the label after the mission name.
        string label = string.Format("{0} - {1}", missionName, exception);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_MISSION_ACTION_GENERATION_FAILED, label);
    }

    public void QuitMission(string missionName, string roomName)
    {
        // Strips "(Clone)" the same way as RoomGenerated; only the cleaned room name is sent as
        // the label.
        roomName = roomName.Replace("(Clone)", string.Empty);
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_MISSION, GOOGLE_MISSION_ACTION_QUIT, roomName);
    }

    public void AchievementUnlocked(AchievementData data)
    {
        // The label is whatever AchievementData.ToString() returns.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_ACHIEVEMENT, GOOGLE_ACTION_ACHIEVEMENT_UNLOCKED, data.ToString());
    }

    public void ItemGenerated(LootedItem item)
    {
        // Sends one event for each value in this list whose flag is set in allowedClasses, then
        // one more event labelled with the rarity. Each event uses the slot type as action and the
        // level as value, so an item allowed for two classes gives three events. HasFlag is true
        // for any zero-valued member, so such a member, if present, is logged for every item.
        var values = EnumData<UnitClassType>.values;
        for (int i = 0; i < values.Count; i++)
        {
            if (item.allowedClasses.HasFlag(values[i]))
            {
                UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_ITEM_GENERATION, item.slotType.ToString(), values[i].ToString(), item.level);
            }
        }
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_ITEM_GENERATION, item.slotType.ToString(), item.rarity.ToString(), item.level);
    }

    public void ItemPurchased(PurchasableItem item, CurrencyType currencyUsed)
    {
        // For example, an item whose ToString is "Sword" bought with a currency named "Gold" gives
        // the label "Sword - Gold".
        string label = item.ToString() + " - " + currencyUsed;
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_TRANSACTION, GOOGLE_TRANSACTION_ACTION_PURCHASED, label);
    }

    public void IAPStarted(string itemSKU)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_TRANSACTION, GOOGLE_ACTION_STARTED, itemSKU);
    }

    public void IAPCancelled(string itemSKU)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_TRANSACTION, GOOGLE_ACTION_CANCELLED, itemSKU);
    }

    public void IAPCompleted(ReceiptValidation validation)
    {
        // Logs the Completed event first, then the transaction. The product, price and currency
        // code are all looked up by the same productId, and the store name comes from the receipt.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_TRANSACTION, GOOGLE_ACTION_COMPLETED, validation.productId);
        IAPProduct product = IAP.GetProduct(validation.productId);
        string store = validation.receipt.Store;
        string transactionID = validation.transactionId;
        UniversalAnalytics.LogTransaction(transactionID, store, product.name, product.productId,
                                            product.productType.ToString(), Game.Instance.GetItemPrice(validation.productId),
                                            Game.Instance.GetCurrencyCode(validation.productId));
    }

    public void FunnelEventStarted(FunnelEvent funnelEvent)
    {
        // Unlike the other events, the funnel step name is the action and Started or Completed is
        // the label.
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_FUNNEL, funnelEvent.ToString(), GOOGLE_ACTION_STARTED);
    }

    public void FunnelEventCompleted(FunnelEvent funnelEvent)
    {
        UniversalAnalytics.LogEvent(GOOGLE_CATEGORY_FUNNEL, funnelEvent.ToString(), GOOGLE_ACTION_COMPLETED);
    }

    public void Timing(string category, string label, int timeInMS)
    {
        // Category and label pass through unchanged, and the time is given in milliseconds.
        UniversalAnalytics.LogTiming(category, label, timeInMS);
    }
}
