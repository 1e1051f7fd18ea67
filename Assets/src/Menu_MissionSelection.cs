/*
 * Builds the shop's mission buttons and queues the player for a mission's scenes when one is
 * picked or bought. GenerateMissionButtons picks the missions to show from a rotation keyed to
 * seconds since UTC midnight, adds any timed unlocks, and records each button's timer Text in
 * timers. UpdateTimers runs once a second from ResetState. It counts down the rotation and
 * rebuilds the buttons through RegenerateMissionButtons when the countdown ends or timed unlocks
 * change. Paid missions go through the purchase events, and OnItemPurchased queues the player once
 * a purchase is confirmed.
 */
using UnityEngine;

using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Determines which mission data is generated in the shop, and handles queueing into missions.
/// </summary>
public class Menu_MissionSelection : Menu
{
    public GameObject missionTemplate;

    public int missionsEnabledAtOnce = 1;

    /// <summary>
    /// Seconds left until the rotation picks new missions; GenerateMissionButtons sets it and each
    /// UpdateTimers tick lowers it by one.
    /// </summary>
    private TimeSpan remainingTimeOnMissions;
    private bool inTutorial;
    /// <summary>
    /// True while GenerateMissionButtons calls UpdateTimers itself, so that call neither counts
    /// down nor starts another rotation rebuild.
    /// </summary>
    private bool refreshingTimers;

    [HideInInspector]
    public List<GameObject> selectionOptions = new List<GameObject>();
    /// <summary>
    /// Maps each shown mission to its AvailableTimer text; it is cleared and refilled on every
    /// rebuild.
    /// </summary>
    private Dictionary<MissionData, Text> timers = new Dictionary<MissionData, Text>();

    public override void ResetState()
    {
        // Any EquipTutorialController in the scene puts this menu in tutorial mode: no mission
        // buttons are built, and JoinQueue is passed the tutorial flag.
        inTutorial = FindObjectOfType<EquipTutorialController>();

        RegenerateMissionButtons();
        Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnItemPurchased, this);

        // Calls UpdateTimers after one second and then every second; OnDisable cancels it along
        // with the event subscriptions.
        InvokeRepeating("UpdateTimers", 1, 1);

        NebulaBackdrop.ResetBackdrop();

        base.ResetState();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Game.UnsubscribeAll(this);
        NebulaBackdrop.DisableBackdrop();
        CancelInvoke();
    }

    private void UpdateTimers()
    {
        // Each tick removes one second from the rotation; at zero or below the buttons are
        // rebuilt, which also sets a fresh countdown.
        if (!refreshingTimers)
            remainingTimeOnMissions = remainingTimeOnMissions.Add(TimeSpan.FromSeconds(-1));

        if (!refreshingTimers && remainingTimeOnMissions.TotalSeconds <= 0)
            RegenerateMissionButtons();

        DateTime now = Game.utcNow;
        // A non-zero count of changed timed unlocks rebuilds the buttons, so missions whose unlock
        // started or ended appear or vanish.
        int timedUnlocksChanged = Game.playerData.CheckTimedUnlocks(now);

        if (timedUnlocksChanged > 0)
            RegenerateMissionButtons();

        foreach (KeyValuePair<MissionData, Text> iterator in timers)
        {
            TimeSpan remainingTimeUntilUnlocked;

            // Missions with a timed unlock count down to its end time; all others show the shared
            // rotation time.
            TimedPurchasableItem unlocked = Game.playerData.GetTimedUnlock(iterator.Key);
            if (unlocked != null)
            {
                DateTime time = unlocked.unlockedEndTime;
                remainingTimeUntilUnlocked = time - now;
            }
            else
            {
                remainingTimeUntilUnlocked = remainingTimeOnMissions;
            }

            // Hours are truncated to int and not wrapped at 24, so 1799 s shows as 00:29:59 and 27
            // h 5 min as 27:05:00.
            iterator.Value.text = $"{((int)remainingTimeUntilUnlocked.TotalHours).ToString("00")}:{remainingTimeUntilUnlocked.Minutes.ToString("00")}:{remainingTimeUntilUnlocked.Seconds.ToString("00")}";
        }
    }

    private void RegenerateMissionButtons()
    {
        // Destroys every previous button first, since GenerateMissionButtons only adds new ones.
        for (int i = 0; i < selectionOptions.Count; i++)
        {
            Destroy(selectionOptions[i]);
        }

        selectionOptions.Clear();
        timers.Clear();

        GenerateMissionButtons();
    }

    private void GenerateMissionButtons()
    {
        if (inTutorial)
        {
            missionTemplate.SetActive(false);
            return;
        }

        // rotate mission availability every cycle interval,
        // counted from the first utc second of the day.
        DateTime utcNow = Game.utcNow;

        Game.playerData.CheckTimedUnlocks(utcNow);

        var availableOptions = PooledList<MissionData>.Get();

        // generate the options to select from
        foreach (var data in Game.dataModel.missions)
        {
            // these conditions mean we will never allow these to be available
            if (!data.Value.alwaysAvailable && !(data.Value.enabledInShop && data.Value.enabledTimes.IsAccessible(Game.utcNow)))
                continue;

            // alwaysAvailable missions also join this pool, so they can take one of the
            // missionsEnabledAtOnce rotation slots.
            availableOptions.Add(data.Value);
        }

        // generate the true options for this time period for missions only
        int cycleInterval = Game.dataModel.globals.missionCycleInterval * 60;
        // The global value is multiplied by 60 so it can be compared with cycleNum, which counts
        // seconds since UTC midnight (01:00:00 gives 3600).
        int cycleNum = (utcNow.Hour * 3600) + (utcNow.Minute * 60) + utcNow.Second;

        var trueSecondOptions = PooledList<MissionData>.Get();

        // Fills up to missionsEnabledAtOnce slots and stops early if the pool runs out; each pick
        // is removed, so no mission is chosen twice.
        while (availableOptions.Count > 0 && trueSecondOptions.Count < missionsEnabledAtOnce)
        {
            int selected = -1;

            int time = -1;
            // Steps one pool slot per interval, wrapping at the end, until the interval's end
            // passes cycleNum. Example: interval 1800 s, cycleNum 3600, three options: time goes
            // -1, 1799, 3599, 5399 while selected goes 0, 1, 2, so option 2 is chosen.
            while (time < cycleNum)
            {
                selected++;

                if (selected >= availableOptions.Count)
                    selected = 0;

                time += cycleInterval;
            }

            trueSecondOptions.Add(availableOptions[selected]);
            availableOptions.RemoveAt(selected);

            // time - cycleNum is the same on every pass, the seconds to the end of the current
            // interval (1799 in the example above).
            remainingTimeOnMissions = TimeSpan.FromSeconds(time - cycleNum);
        }

        // add any unlocked missions
        foreach (var data in Game.dataModel.missions)
        {
            bool hasTimedUnlock = Game.playerData.GetTimedUnlock(data.Value) != null;

            // if we have more, it's ok. add it because they have unlocked.
            if (hasTimedUnlock && !trueSecondOptions.Contains(data.Value))
                trueSecondOptions.Add(data.Value);

            // make sure we don't have any reason to display these
            if (!data.Value.alwaysAvailable && !trueSecondOptions.Contains(data.Value))
            {
                continue;
            }

            MissionData mission = data.Value;
            GameObject button = this.AddChild(missionTemplate);

            button.Search<Image>("MissionImage").sprite = mission.GetUIIcon();
            button.Search<Text>("MissionName").text = Localization.GetStringFormat("MISSION_SELECT_NAME_{0}", mission.id).ToUpper();
            button.Search<Text>("MissionTypeDesc").text = Localization.GetStringFormat("MISSION_SELECT_TYPE_{0}", mission.id);
            // A timed unlock makes a mission free here whatever its cost; the captured
            // missionIsFree decides what a later click does.
            bool missionIsFree = hasTimedUnlock || mission.IsFree();
            string costTextContents = mission.GetCostText(LocalizedText.TextOperation.ToUpper);
            if (missionIsFree)
            {
                costTextContents = Localization.GENERIC_FREE.ToUpperInvariant();
            }
            else if (!mission.CanAfford())
            {
                // A paid mission the player can't afford shows the watch-ad string as its cost.
                costTextContents = Localization.CURRENCY_WATCH_AD_VIDEO;
            }
            button.Search<Text>("MissionCostText").text = costTextContents;
            // Placeholder text; the UpdateTimers call at the end of this method overwrites it in
            // hh:mm:ss form.
            button.Search<Text>("AvailableTimer").text = string.Format("{0:mm\\:ss}", remainingTimeOnMissions);
            button.Search<Button>("SelectButton").onClick.AddListener(delegate
            {

                if (!missionIsFree)
                {

                    if (!mission.CanAfford())
                    {
                        // if they don't have enough of the designated currency, allow them to buy it by
                        // watching an ad video
                        var missionToBroadcast = ProtoSerializer.Copy(mission);
                        // The cost list is swapped on the ProtoSerializer.Copy result and not on
                        // mission, so the broadcast asks for a single AD_VIDEO cost.
                        missionToBroadcast.costs.Clear();

                        missionToBroadcast.costs = new List<PurchaseCost>
                            {
                                new PurchaseCost
                                {
                                    amount = 1,
                                    currencyType = CurrencyType.AD_VIDEO
                                },
                            };

                        Game.BroadcastMessage(GameEvent.PurchaseItemAttempted).SetData(missionToBroadcast);
                    }
                    else
                    {
                        Game.BroadcastMessage(GameEvent.PurchaseItemAttempted).SetData(mission);
                    }
                }
                else
                {
                    // Free missions queue right away; the true flag in the analytics call marks
                    // this path, and false marks the purchase path in OnItemPurchased.
                    MissionsSelected(mission.scenes.ToArray());

                    Game.BroadcastMessage(GameEvent.LogAnalyticsEvent).SetData(AnalyticsEvent.QueuedForMission, mission.ToString(), true);
                }
            });

            timers.Add(data.Value, button.Search<Text>("AvailableTimer"));
            selectionOptions.Add(button);
        }

        availableOptions.ReturnToPool(false);
        trueSecondOptions.ReturnToPool(false);

        // The template is hidden after cloning, so it never shows as a button itself.
        missionTemplate.SetActive(false);

        refreshingTimers = true;
        UpdateTimers();
        refreshingTimers = false;
    }

    private void OnItemPurchased(GameMessage msg)
    {
        // Only a successful purchase of a MissionData queues the player; other purchased items are
        // ignored here.
        if (msg.failed)
            return;

        PurchasableItem item = msg.Get<PurchasableItem>();

        if (item is MissionData)
        {
            MissionsSelected((item as MissionData).scenes.ToArray());

            Game.BroadcastMessage(GameEvent.LogAnalyticsEvent).SetData(AnalyticsEvent.QueuedForMission, (item as MissionData).ToString(), false);
        }
    }

    /// <summary>
    /// Attempt to join the match queue for the given mission scenes.
    /// </summary>
    private void MissionsSelected(string[] missions)
    {
        NetService.Instance.JoinQueue(missions, inTutorial);
    }

    /// <summary>
    /// Queues for the pool of available queue options.
    /// </summary>
    public void RandomMissionSelected()
    {
        MissionsSelected(Game.GetAvailableQueueOptions());
    }
}
