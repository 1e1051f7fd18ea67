/*
 * Drives the second tutorial through one persistent controller that reacts to game events and menu
 * displays. Awake uses the player's completed funnels to decide whether the tutorial is already
 * finished. Start either resumes a partly finished run or waits for the mission results menu and
 * teaches dragging loot onto the looted panel. OnMenuDisplayed then guides the player through
 * equipping a pack item, the main menu, mission selection and the HUD, and shownPrompts keeps each
 * prompt from showing twice. OnItemEquipped copies the item to other default-hired units, and
 * WaitForHUD completes the funnel and destroys the controller.
 */
using UnityEngine;
using UnityEngine.Events;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using System;
using System.Collections;
public class EquipTutorialController : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake stores itself here and later instances destroy themselves.
    /// OnDestroy clears it only when the destroyed object is the one stored.
    /// </summary>
    private static EquipTutorialController instance;

    /// <summary>
    /// Read by index: 0 for the loot drag, 1 on the equip screen, 2 after equipping and 3 with the
    /// HUD prompt, so it needs at least four entries.
    /// </summary>
    public DialogSequence[] dialogs;

    private const string PROMPT_MAINMENU = "main_menu_prompt";
    private const string PROMPT_HQ = "hq_prompt";
    private const string PROMPT_MISSION_SELECT = "mission_select_prompt";
    private const string PROMPT_MISSION_BRIEF = "mission_brief_prompt";
    /// <summary>
    /// Once true, the equip screen is no longer forced or locked and OnItemEquipped ignores further
    /// equips. Awake sets it when the mission funnel is already complete.
    /// </summary>
    private bool itemEquipped;
    /// <summary>
    /// Keys of prompts already shown. OnMenuClosed removes some of them so the matching prompt can
    /// appear again.
    /// </summary>
    private HashSet<string> shownPrompts = new HashSet<string>();
    /// <summary>
    /// Set when the equip submenu is displayed. OnItemEquipped reads it, so that display has to
    /// come before the first equip event.
    /// </summary>
    private Submenu_Equip hqMenu;
    private RectTransform missionSlot;
    private UnityEngine.UI.Button missionChangeButton;
    private void Awake()
    {
        // Returning right after Destroy keeps a duplicate from subscribing to events or
        // broadcasting funnel messages a second time.
        if(instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);

        Game.Subscribe(GameEvent.ItemAquired, OnItemAquired, this);
        Game.Subscribe(GameEvent.ItemEquipped, OnItemEquipped, this);
        Game.Subscribe(GameEvent.MenuDisplayed, OnMenuDisplayed, this);
        Game.Subscribe(GameEvent.LevelLoading, OnLoadingLevel, this, int.MinValue);

        if (Game.playerData.completedFunnels.Contains(FunnelEvent.TUTORIAL_2_MISSION_COMPLETED))
        {
            // don't show tutorial if it's already complete
            itemEquipped = true;
            Game.BroadcastMessage(GameEvent.TutorialFunnelStarted).SetData(FunnelEvent.TUTORIAL_2_COMPLETED);
        }
        else
        {
            // An empty inventory gets the tutorial item forced in, so the equip step has something
            // to drag.
            if(Game.playerData.inventory.Count == 0)
                Game.BroadcastMessage(GameEvent.ForceAcquireItem).SetData(BasicTutorialController.item);
            Game.BroadcastMessage(GameEvent.TutorialFunnelStarted).SetData(FunnelEvent.TUTORIAL_2_MISSION_COMPLETED);
        }
    }

    private void OnDestroy()
    {
        Game.UnsubscribeAll(this);

        if (instance == this)
            instance = null;
    }
    /// <summary>
    /// Runs as a coroutine. If the first tutorial is already done, it resumes at the right step and
    /// ends. Otherwise it checks every frame for the results menu and then teaches dragging the
    /// looted item onto LootedPanel.
    /// </summary>
    private IEnumerator Start()
    {
        if (Game.playerData.completedFunnels.Contains(FunnelEvent.TUTORIAL_1_COMPLETED))
        {
            // If the mission funnel is not done, the tutorial item is re-equipped when owned and
            // the equip submenu opens. If the mission is done but the tutorial is not, the
            // main-landing handling is replayed, and because Awake set itemEquipped it shows the
            // play button prompt.
            if(!Game.playerData.completedFunnels.Contains(FunnelEvent.TUTORIAL_2_MISSION_COMPLETED))
            {
                LootedItem item = null;
                if (Game.playerData.inventory.TryGetValue(BasicTutorialController.item.id, out item))
                {
                    Game.BroadcastMessage(GameEvent.ForceEquipItem, item);
                }

                Menu.Find<Menu_MainPersistent>().LoadSubmenu(Menu.Display<Submenu_Equip>(), true);
                Menu.Find<Menu_MainPersistent>().DoTweenEffects(2, true);
            }
            else if (!Game.playerData.completedFunnels.Contains(FunnelEvent.TUTORIAL_2_COMPLETED))
            {
                OnMenuDisplayed(new GameMessage(GameEvent.MenuDisplayed).SetData(Menu.Find<Submenu_MainLanding>()));
            }
            yield break;
        }
        // Polls once per frame until the results menu exists.
        while(true)
        {
            var resultsMenu = Menu.Find<Menu_MissionResults>();
            if(resultsMenu != null)
            {
                yield return new WaitForSeconds(2.0f);

                Menu_PopupDialog.PlayDialog(dialogs[0]);
                yield return null;

                bool isWaitingOnDrop = true;
                bool userCompletedTutorial = false;

                // Search finds the spawned loot entry by its clone name. Its draggable and the
                // panel's draggable are compared when a drop is reported.
                var targetItem = resultsMenu.gameObject.Search<RectTransform>("LootTemplate(Clone)");
                var targetDraggable = targetItem.GetComponentInParent<DraggableObjectBase>();

                var lootedPanel = resultsMenu.gameObject.Search<RectTransform>("LootedPanel");
                var panelDraggable = lootedPanel.GetComponent<DraggableObjectBase>();

                // Ending any drag releases the wait below, whether or not it landed on the panel.
                targetDraggable.OnEndDragging.AddListener(() =>
                {
                    isWaitingOnDrop = false;
                });

                // Only a drop onto the panel's own draggable counts as completing the step.
                targetDraggable.OnItemDroppedOnto.AddListener((db1, db2) =>
                {
                    if (db2 == panelDraggable)
                        userCompletedTutorial = true;
                });

                bool isOpen = true;

                // The same details object is reused for every retry, so the close handler is
                // attached only once.
                var details = new Menu_RectTransformHighlighter.HighlightDetails(targetItem);
                details.text = Localization.TUTORIAL_2_PROMPT_LOOT_ITEM;
                details.pauseGame = true;
                details.type = Menu_RectTransformHighlighter.HighlightType.Drag;
                details.dragStart = targetItem;
                details.dragEnd = lootedPanel;
                details.onInstanceClosed += () => isOpen = false;

                // Each try waits for the highlight to close, then for a drag to end, then one
                // second. A drop elsewhere leaves userCompletedTutorial false and shows the
                // highlight again, while a drop on the panel ends the coroutine.
                while (!userCompletedTutorial)
                {
                    isOpen = true;
                    // The flag is reset before the highlight shows, because the drag listener may
                    // have cleared it during an earlier try, and a drop can end the drag and close
                    // the highlight together.
                    isWaitingOnDrop = true;
                    Menu_RectTransformHighlighter.Highlight(details);
                    yield return new WaitWhile(() => isOpen);
                    yield return new WaitWhile(() => isWaitingOnDrop);
                    yield return new WaitForSeconds(1.0f);
                }
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Acts only before the first tutorial is complete and while the results menu is shown. It
    /// points at the confirm button and marks TUTORIAL_1_COMPLETED, so later acquisitions return at
    /// the first check.
    /// </summary>
    private void OnItemAquired(GameMessage msg)
    {
        if (Game.playerData.completedFunnels.Contains(FunnelEvent.TUTORIAL_1_COMPLETED))
            return;

        var resultsMenu = Menu.Find<Menu_MissionResults>();
        if(!resultsMenu)
            return;


        Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(resultsMenu.gameObject.Search<RectTransform>("ConfirmButton"))
        {
            text = Localization.TUTORIAL_2_PROMPT_2,
            pauseGame = true, 
            arrowPivot = new Vector2(4, .5f),
            type = Menu_RectTransformHighlighter.HighlightType.ArrowWithParent
        });

        Game.BroadcastMessage(GameEvent.TutorialFunnelUpdate).SetData(FunnelEvent.TUTORIAL_1_COMPLETED);
    }

    /// <summary>
    /// Handles only the first equip. It unlocks the back button, swaps this handler for a one-shot
    /// MenuClosed handler, advances the funnel and gives each other default-hired unit its own copy
    /// of the equipped item.
    /// </summary>
    private void OnItemEquipped(GameMessage msg)
    {
        if(itemEquipped)
            return;

        var backButton = hqMenu.gameObject.Search<UnityEngine.UI.Button>("BackButton");
        backButton.interactable = true;

        itemEquipped = true;
        Game.Unsubscribe(GameEvent.ItemEquipped, OnItemEquipped);
        Game.Subscribe(GameEvent.MenuClosed, OnMenuClosed, null);

        Game.BroadcastMessage(GameEvent.TutorialFunnelUpdate).SetData(FunnelEvent.TUTORIAL_2_MISSION_COMPLETED);

        LootedItem item = msg.Get<LootedItem>();
        
        // Add Pack items for all pack classes in this tutorial
        foreach(var kvp in Game.dataModel.units)
        {
            // Copies go to units hired by default, skipping id 17, which is the unit the equip
            // screen selects.
            var characterId = kvp.Key;
            if(!kvp.Value.hiredByDefault || characterId == 17/*the male pack class charater*/)
                continue;

            LootedItem copy = item.Copy<LootedItem>();
            // Featured items have a known UID before logging in. use that information to swap out the male ID with 
            // the actual character id for the character in the UID.
            string newUIDNumber = copy.id.ToString().Replace("01", (characterId + 90).ToString("00"));
            copy.id = new Guid("{" + newUIDNumber + "}");
            
            // copy and characterId are declared inside the loop, so each callback keeps its own
            // copy and its own unit.
            Action callback = () =>
            {
                Game.BroadcastMessage(GameEvent.ForceEquipUnitItem, copy, characterId, 2);
            };

            // An owned copy is equipped at once. Otherwise equipping is chained to the acquire
            // message's success, so it follows acquisition.
            if (!Game.playerData.inventory.ContainsKey(copy.id))
            {
                var message = Game.BroadcastMessage(GameEvent.ForceAcquireItem, copy);
                message.OnSuccess(callback);
            }
            else
            {
                callback();
            }

        }

        Menu_PopupDialog.PlayDialog(dialogs[2]);
    }

    /// <summary>
    /// Handles one closed menu and then unsubscribes. A closed highlighter returns to the main
    /// landing, and closing the equip, landing or briefing menu drops a prompt key so that prompt
    /// can show again.
    /// </summary>
    private void OnMenuClosed(GameMessage msg)
    {
        Menu m = msg.Get<Menu>();

        if (m is Menu_RectTransformHighlighter)
        {
            Menu.Display<Submenu_MainLanding>();
        }

        if (m is Submenu_Equip)
        {
            shownPrompts.Remove(PROMPT_HQ);
        }
        if (m is Submenu_MainLanding)
        {
            shownPrompts.Remove(PROMPT_MAINMENU);
        }
        if (m is Menu_MissionBriefing)
        {
            shownPrompts.Remove(PROMPT_MISSION_SELECT);
        }

        Game.Unsubscribe(GameEvent.MenuClosed, OnMenuClosed);
    }

    /// <summary>
    /// Applies the build's maximum player count to the network room on each level load.
    /// </summary>
    private void OnLoadingLevel(GameMessage msg)
    {
        NetService.Instance.SetRoomProperty(RoomProperty.MaxPlayers, Game.buildInfo.maxPlayers);
    }

    private void OnPlayerPropertyChanged(GameMessage msg)
    {
        Guid playerId = msg.Get<Guid>();
        if(playerId != NetService.localClient.playerId)
            return;

        var prop = msg.Get<PlayerProperty>();
        if(prop != PlayerProperty.UnitTypeId)
            return;

        if(NetService.inRoom)
        {
            var confirmButton = Menu.Find<Menu_MissionBriefing>().gameObject.Search<UnityEngine.UI.Button>("ConfirmButton");

            var unitTypeId = NetService.room.playerData[playerId].GetProperty<int>(prop);
            if(unitTypeId == 17)
            {
                UnityAction sel = null;
                sel = () =>
                {
                    confirmButton.interactable = true;

                    Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(confirmButton.transform)
                    {
                        text = Localization.TUTORIAL_2_PROMPT_11,
                        arrowPivot = new Vector2(3.5f, .5f),
                        type = Menu_RectTransformHighlighter.HighlightType.ArrowWithParent
                    });

                    missionChangeButton.onClick.RemoveListener(sel);
                    missionChangeButton.interactable = false;
                };

                missionChangeButton.onClick.AddListener(sel);
            }
            else
            {
                confirmButton.interactable = false;
            }
        }
    }

    /// <summary>
    /// Chooses the prompt for the menu just shown. Each prompt's key is added to shownPrompts
    /// before it is scheduled 0.1 seconds later, and pending work with the same tag is cancelled
    /// first, so repeated displays do not stack highlights.
    /// </summary>
    private void OnMenuDisplayed(GameMessage msg)
    {
        Menu m = msg.Get<Menu>();
        if (m is Submenu_MainLanding)
        {
            if(!itemEquipped)
            {
                // Until the item is equipped, the landing menu is replaced by the equip submenu,
                // which keeps the player on that step.
                Menu.Find<Menu_MainPersistent>().LoadSubmenu(Menu.Display<Submenu_Equip>(), true);
                Menu.Find<Menu_MainPersistent>().DoTweenEffects(2, true);
            }
            else if (!shownPrompts.Contains(PROMPT_MAINMENU))
            {
                shownPrompts.Add(PROMPT_MAINMENU);
                ThreadedDelegate.CancelAll(PROMPT_MAINMENU);
                ThreadedDelegate.ExecuteDelayed(.1f, () =>
                {
                    Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(m.gameObject.Search<RectTransform>("PlayButton"))
                    {
                        arrowPivot = new Vector2(4, .5f),
                        text = Localization.TUTORIAL_2_PROMPT_6,
                        type = Menu_RectTransformHighlighter.HighlightType.ArrowWithParent
                    });
                }, PROMPT_MAINMENU);
            }
        }
        else if (m is Submenu_Equip)
        {
            if(itemEquipped)
                return;
            hqMenu = m as Submenu_Equip;

            // The back button stays locked until OnItemEquipped re-enables it.
            var backButton = hqMenu.gameObject.Search<UnityEngine.UI.Button>("BackButton");
            backButton.interactable = false;

            if (!shownPrompts.Contains(PROMPT_HQ))
            {
                shownPrompts.Add(PROMPT_HQ);
                ThreadedDelegate.CancelAll(PROMPT_HQ);
                ThreadedDelegate.ExecuteDelayed(.1f, () =>
                {
                    // The inner delayed call searches for the slot template only after unit 17 and
                    // the Pack classification have been set.
                    hqMenu.CharacterSelected(17);
                    hqMenu.EquipmentClassificationSet((int)EquipClassification.Pack);

                    ThreadedDelegate.ExecuteDelayed(.1f, () =>
                    {
                        Menu_PopupDialog.PlayDialog(dialogs[1]);

                        var startDrag = hqMenu.gameObject.Search<RectTransform>("ItemSlotTemplate(Clone)");
                        var stopDrag = hqMenu.gameObject.Search<RectTransform>("PackSlot");

                        Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(startDrag)
                        {
                            type = Menu_RectTransformHighlighter.HighlightType.Drag,
                            dragStart = startDrag,
                            dragEnd = stopDrag,
                            text = Localization.TUTORIAL_2_PROMPT_4
                        });
                    }, PROMPT_HQ);
                }, PROMPT_HQ);
            }
        }
        else if (m is Menu_MissionSelection)
        {
            // Every listed selection option is destroyed before the RandomMission prompt is
            // scheduled.
            foreach(var option in (m as Menu_MissionSelection).selectionOptions)
            {
                Destroy(option);
            }

            if (!shownPrompts.Contains(PROMPT_MISSION_SELECT))
            {
                shownPrompts.Add(PROMPT_MISSION_SELECT);
                ThreadedDelegate.CancelAll(PROMPT_MISSION_SELECT);
                ThreadedDelegate.ExecuteDelayed(.1f, () =>
                {
                    Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(m.gameObject.Search<RectTransform>("RandomMission"))
                    {
                        type = Menu_RectTransformHighlighter.HighlightType.ArrowWithParent,
                        text = Localization.TUTORIAL_2_PROMPT_7,
                        arrowPivot = new Vector2(2.5f, .5f),
                        dialoguePosition = new Vector2(400f, 0)
                    });
                }, PROMPT_MISSION_SELECT);
            }
        }
        else if (m is Menu_MissionBriefing)
        {
            if (!shownPrompts.Contains(PROMPT_MISSION_BRIEF))
            {
                shownPrompts.Add(PROMPT_MISSION_BRIEF);
            }
        }
        else if (m is HUD)
        {
            // Cancelling first means a second HUD display restarts the loop instead of running
            // two.
            ThreadedDelegate.CancelUpdateLoop(WaitForHUD);
            ThreadedDelegate.ExecuteUpdateLoop(WaitForHUD);
        }
    }

    /// <summary>
    /// Polled by the update loop. It returns true while no unit is selected, and false once the
    /// controller is gone or the final step has run.
    /// </summary>
    private bool WaitForHUD()
    {
        // this == null uses Unity's destroyed-object check, so the loop ends quietly if the
        // controller was removed some other way.
        if (this == null || gameObject == null)
            return false;

        if (GameUnit.selectedUnit == null)
            return true;


        // Unpauses the game, completes the funnel and schedules the HUD pack ability prompt and
        // dialog 3 for five seconds later. It then destroys the controller, and OnDestroy
        // unsubscribes everything and clears instance.
        Game.SwitchState(GameState.NotPaused);
        Game.BroadcastMessage(GameEvent.TutorialFunnelUpdate).SetData(FunnelEvent.TUTORIAL_2_COMPLETED);
        ThreadedDelegate.ExecuteDelayed(5, () =>
        {
            var hud = Menu.Find<HUD>();
            var details = new Menu_RectTransformHighlighter.HighlightDetails(hud.gameObject.Search<RectTransform>("PackAbilityButton"))
            {
                text = Localization.TUTORIAL_2_PROMPT_12
            };

            Menu_RectTransformHighlighter.Highlight(details);

            Menu_PopupDialog.PlayDialog(dialogs[3]);
        });

        DestroyImmediate(gameObject);
        return false;
    }
}
