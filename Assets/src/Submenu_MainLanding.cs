/*
 * The main landing submenu. On Start it subscribes to game-state and player-data events and runs
 * both handlers once. It then either spawns the equip tutorial, when tutorials are on and either
 * of two funnel events is missing, or shows the offline warning or the notification bar. Pressing
 * Fill closes both this menu and the persistent main menu. A Twitch stream query shows the watch
 * button only when it succeeds and returns stream data.
 */
using System;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class Submenu_MainLanding : Menu
{
    public GameObject twitchStreamButton;

    TwitchStreamInfo twitchStream;
    public string twitchStreamUser = "torlanex";

    /// <summary>
    /// Static, so the offline popup appears once per offline stretch even across new instances;
    /// starting online resets it so the next offline start warns again.
    /// </summary>
    static bool offlineWarningShown = false;

    protected override void Start()
    {

        base.Start();

        Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged);
        Game.Subscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated);

        OnGameStateChanged(null);
        OnPlayerDataUpdated(null);

        bool launchTutorial = false;
        if(Game.buildInfo.tutorialEnabled)
        {
            // The tutorial keeps launching until both funnel events are recorded; either one
            // missing is enough.
            if(!Game.playerData.completedFunnels.Contains(FunnelEvent.UNLOCKED_BERN) ||
               !Game.playerData.completedFunnels.Contains(FunnelEvent.COMPLETE_REVIEW)
              )
            {
                var tut = AssetLoader.Load<GameObject>("Miscellaneous/TutorialPrefabs/EquipTutorialController");
                Instantiate(tut);

                launchTutorial = true;
            }
        }
        if(!launchTutorial)
        {
            if(Game.isOffline)
            {
                if(!offlineWarningShown)
                {
                    offlineWarningShown = true;
                    Menu_GenericPopupModal.ShowPopup<Menu_GenericPopupModal>(Localization.MENU_POPUP_OFFLINE_PLAY_WARNING_TITLE.ToUpperInvariant(), Localization.MENU_POPUP_OFFLINE_PLAY_WARNING_MESSAGE, Localization.GENERIC_OK);
                }
            }
            else
            {
                offlineWarningShown = false;
                Menu.Display<Menu_NotificationBar>();
            }
        }
        transform.Search<BetterButton>("Fill").onClick.AddListener(() => { Menu.Close<Menu_MainPersistent>(); Close(); });
        


        twitchStream = new TwitchStreamInfo(twitchStreamUser);
        // The button starts hidden. The callback checks that it still exists, because a destroyed
        // Unity object tests false and the query may finish after this menu is gone.
        twitchStreamButton.gameObject.SetActive(false);
        twitchStream.onComplete += (success) =>
        {
            if(twitchStreamButton)
            {
                twitchStreamButton.gameObject.SetActive(success && twitchStream.streamData.stream != null);
            }
        };

    }

    void OnPlayerDataUpdated(GameMessage msg)
    {
    }

    void OnGameStateChanged(GameMessage msg)
    {
    }

    public void OnClickWatchTwitch()
    {
        Application.OpenURL(string.Format("https://www.twitch.tv/{0}", twitchStreamUser));
    }
}
