/*
 * Runs the pre-mission briefing screen: a grid of unit buttons for choosing a character, one slot
 * per room player showing the chosen unit's class, weapon, pack and belt icons and a 3D model, a
 * class-balance bonus panel and a ready button. Game events (player joined, property set, room
 * data updated, state change, menu shown or closed) feed OnPlayerPropertyChanged and
 * OnRoomDataUpdated. Those handlers create slots, prune players who left, restyle the slots and
 * re-evaluate the ready button. playerInfo and slotPrefabs are both keyed by player Guid and kept
 * in step, and slotPrefabs holds null until a model is spawned. SelectCharacterPressed toggles
 * between the unit select panel and the mission info panel, using unitSelectPanel.blocksRaycasts
 * as its open flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;


using NetRoomPlayerData = TorlaNex.RocketBoy.Contracts.NetRoomPlayerData;

public class Menu_MissionBriefing : Menu
{
    /// <summary>
    /// Cloned once per player by GenerateCharacterSlot, then hidden so the template itself never
    /// shows in the layout.
    /// </summary>
    public GameObject characterSlotTemplate;
    public GameObject missionInfoPanel;
    public CanvasGroup unitSelectPanel;
    /// <summary>
    /// The three templates are chosen by class flag, checked in the order DPS, TANK, SUPPORT, so a
    /// unit carrying several flags gets the first match.
    /// </summary>
    public GameObject dpsUnitTemplate;
    public GameObject tankUnitTemplate;
    public GameObject supportUnitTemplate;
    public GameObject statBonusPanel;
    public Text missionNameText;
    public Text missionInfoText;
    public Image missionBannerImage;
    public Text missionCountdownText;
    public Text dpsHeader;
    public Text tankHeader;
    public Text supportHeader;
    public Button backButton;
    public float countdownDuration = 20f;
    /// <summary>
    /// Multiplies the model's scale after FitIntoBounds has sized it into boundsSize. A model
    /// fitted to about one unit ends up about 250 units across in canvas space.
    /// </summary>
    public float unitPrefabScale = 250f;
    public Vector3 boundsSize = new Vector3(1, 1, 1);

    /// <summary>
    /// Keyed by unit id; Add throws if two enabled units report the same id.
    /// </summary>
    public Dictionary<int, GameObject> characterButtons = new Dictionary<int, GameObject>();
    /// <summary>
    /// Slot panel per player. An entry created under Guid.Empty is re-keyed to the local player's
    /// id when the local player joins a room.
    /// </summary>
    public Dictionary<Guid, GameObject> playerInfo = new Dictionary<Guid, GameObject>();
    /// <summary>
    /// Parallel to playerInfo with the same keys; the value is the player's spawned model, or null
    /// before one is spawned or after it is recycled.
    /// </summary>
    private Dictionary<Guid, GameObject> slotPrefabs = new Dictionary<Guid, GameObject>();
    /// <summary>
    /// Filled on the first room update and then kept, so the random objective pick does not change
    /// on every later RoomDataUpdated.
    /// </summary>
    private string missionObjective = string.Empty;
    /// <summary>
    /// partyBalanced and the three has* flags hold the previous ConfigureStatBonusPanel result, so
    /// highlight animations play only when a class is gained or lost.
    /// </summary>
    private bool partyBalanced;
    private bool hasSupport;
    private bool hasTank;
    private bool hasDPS;
    /// <summary>
    /// Resting positions captured one frame after Start; the slide-in tweens in
    /// SelectCharacterPressed return the panels to these points.
    /// </summary>
    private Vector3 characterSelectPanelLocation;
    private Vector3 missionInfoPanelLocation;

    protected override void Start()
    {
        // In mission-testing mode the briefing closes at once, with no subscriptions and no slots
        // built.
        if (Game.testingMission)
        {
            Close();
            return;
        }

        base.Start();

        GenerateCharacterButtons();

        // The panel starts hidden and non-interactive. Because blocksRaycasts is false, the
        // deferred SelectCharacterPressed call below opens the panel rather than closing it.
        unitSelectPanel.alpha = 0f;
        unitSelectPanel.blocksRaycasts = false;

        Game.Subscribe(GameEvent.PlayerJoinedRoom, OnPlayerJoinedRoom, this);
        Game.Subscribe(GameEvent.PlayerPropertySet, OnPlayerPropertyChanged, this);
        Game.Subscribe(GameEvent.RoomDataUpdated, OnRoomDataUpdated, this);
        Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChange, this);
        Game.Subscribe(GameEvent.MenuDisplayed, OnMenuWasDisplayed, this);
        // SetReadyUpButton needs LevelManager.Initialized, so the button is re-checked once the
        // level finishes initializing.
        Game.Subscribe(GameEvent.LevelInitialized, msg => { SetReadyUpButton(); }, this);
        Game.Subscribe(GameEvent.MenuClosed, OnMenuWasClosed, this);

        // Texts start from the "UNKNOWN" keys at index 0. OnRoomDataUpdated overwrites name,
        // objective and banner once a room exists.
        string missionSystemId = "UNKNOWN";
        missionNameText.text = Localization.GetStringFormat("MISSION_NAME_{0}_{1}", missionSystemId, 0);
        missionInfoText.text = Localization.GetStringFormat("MISSION_OBJECTIVE_{0}_{1}", missionSystemId, 0);
        missionBannerImage.sprite = Game.spriteMap.GetSprite(string.Format("{0}_banner", missionSystemId));

        dpsHeader.text = string.Format("{0} {1}",
                                       Localization.UNITCLASSTYPE_ICON_8,
                                       Localization.UNITCLASSTYPE_8);
        tankHeader.text = string.Format("{0} {1}",
                                        Localization.UNITCLASSTYPE_ICON_4,
                                        Localization.UNITCLASSTYPE_4);
        supportHeader.text = string.Format("{0} {1}",
                                           Localization.UNITCLASSTYPE_ICON_2,
                                           Localization.UNITCLASSTYPE_2);

        // Builds the local player's slot right away through a synthetic message. Data is set as
        // Guid then PlayerProperty, the same order OnPlayerPropertyChanged reads it back.
        OnPlayerPropertyChanged(new GameMessage(GameEvent.PlayerPropertySet).SetData(NetService.localClient.playerId).
                                                                       SetData(PlayerProperty.UnitId));
        // Passing null is accepted because OnRoomDataUpdated never reads its message.
        OnRoomDataUpdated(null);
        // Deferred one frame so layout has placed the panels before their positions are recorded.
        // SelectCharacterPressed needs the local slot in playerInfo, which the call above created.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            characterSelectPanelLocation = unitSelectPanel.transform.localPosition;
            missionInfoPanelLocation = missionInfoPanel.transform.localPosition;
            SelectCharacterPressed();
        });
    }

    public override void ResetState()
    {
        NebulaBackdrop.ResetBackdrop();
        base.ResetState();
    }

    /// <summary>
    /// Ends the blur that SelectCharacterPressed applies when the unit panel opens, and turns the
    /// nebula backdrop off before the base close.
    /// </summary>
    public override void Close()
    {
        var _unitSelectPanelCanvas = unitSelectPanel.GetComponent<Canvas>();
        CanvasBlurUtility.EndBlur(_unitSelectPanelCanvas);

        NebulaBackdrop.DisableBackdrop();

        base.Close();
    }

    /// <summary>
    /// Turns lightspeed off when the loading overlay closes, pairing with OnMenuWasDisplayed, which
    /// turns it on.
    /// </summary>
    void OnMenuWasClosed(GameMessage msg)
    {
        var menu = msg.Get<Menu>();

        if (menu is Menu_MissionLoadingOverlay)
            NebulaBackdrop.ToggleLightspeed(false);
    }

    /// <summary>
    /// Re-enables the HUD canvas that Update switches off every frame, and returns spawned models
    /// to the Recycler. UnsubscribeAll(this) also removes the per-button UnitUnlocked handlers,
    /// since they were registered with this as owner.
    /// </summary>
    protected override void OnDestroy()
    {
        if (Menu.Find<HUD>())
            Menu.Find<HUD>().GetComponent<Canvas>().enabled = true;

        foreach (var spritePair in slotPrefabs)
        {
            RecyclePrefabs(spritePair.Key);
        }

        Game.UnsubscribeAll(this);
        base.OnDestroy();
    }

    /// <summary>
    /// Keeps the HUD canvas off every frame for as long as the briefing exists, even if something
    /// else re-enables it.
    /// </summary>
    protected virtual void Update()
    {
        if (Menu.Find<HUD>())
            Menu.Find<HUD>().GetComponent<Canvas>().enabled = false;
    }

    void GenerateCharacterButtons()
    {
        foreach (var dataPair in Game.dataModel.units)
        {
            // NPC and disabled units get no button; neither do units without a DPS, TANK or
            // SUPPORT flag (see below).
            if (dataPair.Value.npc)
                continue;
            else if (!dataPair.Value.enabled)
                continue;

            UnitData data = dataPair.Value;
            PlayerUnitData playerUnitData = Game.playerData.units[dataPair.Key];
            GameObject templatePrefab = null;
            if (data.classType.HasFlag(UnitClassType.DPS))
                templatePrefab = dpsUnitTemplate;
            else if (data.classType.HasFlag(UnitClassType.TANK))
                templatePrefab = tankUnitTemplate;
            else if (data.classType.HasFlag(UnitClassType.SUPPORT))
                templatePrefab = supportUnitTemplate;

            if (templatePrefab == null)
                continue;

            var panel = AddChild(templatePrefab);
            var characterButton = panel.GetComponent<Button>();
            var characterIcon = panel.GetComponent<Image>();

            characterIcon.sprite = data.GetUIIcon();

            // The lock overlay shows for units the player has not hired.
            var lockImg = panel.Search<Image>("Lock");
            lockImg.enabled = !playerUnitData.hired;
            // A hired unit becomes the local player's unit and the unit panel toggles closed. An
            // unhired unit instead broadcasts a summary request carrying its UnitData.
            characterButton.onClick.AddListener(() =>
            {
                if (playerUnitData.hired)
                {
                    // Looks up the current player entry by id at click time rather than reusing
                    // the one captured when the button was built.
                    UnitSelected(Game.playerData.units[data.id]);
                    SelectCharacterPressed();
                }
                else
                    Game.BroadcastMessage(GameEvent.UnitSummaryRequest, data);
            });

            // Each button subscribes its own handler, capturing this iteration's data and lockImg,
            // so an unlock event clears only the lock of the matching unit.
            Game.Subscribe(GameEvent.UnitUnlocked, msg =>
            {
                if (data.id == msg.Get<int>())
                    lockImg.enabled = false;
            }, this);

            characterButtons.Add(data.id, panel);

            // Hides the template after it has been cloned; repeating this on later iterations
            // changes nothing.
            templatePrefab.SetActive(false);
        }
    }

    /// <summary>
    /// The HUD canvas is hidden as soon as the HUD appears, and lightspeed starts when the loading
    /// overlay appears.
    /// </summary>
    void OnMenuWasDisplayed(GameMessage msg)
    {
        var menu = msg.Get<Menu>();
        if (menu is HUD)
            menu.GetComponent<Canvas>().enabled = false;
        else if (menu is Menu_MissionLoadingOverlay)
            NebulaBackdrop.ToggleLightspeed(true);
    }

    void OnPlayerJoinedRoom(GameMessage msg)
    {
        // Once any player joins, going back to mission select is no longer offered.
        backButton.gameObject.SetActive(false);
        var playerData = msg.Get<NetRoomPlayerData>();

        if (playerData.playerId == NetService.localClient.playerId)
        {
            SetReadyUpButton();

            // A slot built from Start before the local id was known sits under Guid.Empty. Both
            // dictionaries are re-keyed together so the later refresh reuses it instead of adding
            // a second local slot.
            var emptyId = Guid.Empty;

            if (playerInfo.ContainsKey(emptyId))
            {
                var infoPanel = playerInfo[emptyId];
                var templatePrefabs = slotPrefabs[emptyId];

                playerInfo.Remove(emptyId);
                slotPrefabs.Remove(emptyId);
                playerInfo.Add(playerData.playerId, infoPanel);
                slotPrefabs.Add(playerData.playerId, templatePrefabs);
            }
        }

        // The event type of this message is never read; the handler only takes the Guid and the
        // UnitId property from its data.
        OnPlayerPropertyChanged(new GameMessage(GameEvent.PlayerDataUpdated).SetData(playerData.playerId)
                                                                       .SetData(PlayerProperty.UnitId));
    }

    void OnGameStateChange(GameMessage msg)
    {
        var state = msg.Get<GameState>();
        // Each of these states means loading or play has begun, so the briefing closes; other
        // states leave it open.
        switch (state)
        {
            case GameState.Start:
            case GameState.LoadCheckpoint:
            case GameState.Play:
            case GameState.Pause:
            case GameState.LevelEnd:
                Close();
                break;
        }
    }

    void OnPlayerPropertyChanged(GameMessage msg)
    {
        var playerId = msg.Get<Guid>();
        var property = msg.Get<PlayerProperty>();

        // Only unit changes rebuild a slot; other property changes are ignored.
        if (property != PlayerProperty.UnitId)
            return;

        NetRoomPlayerData playerData = null;
        // Outside a room, or for an id the room does not know, the local client is used. The panel
        // is then looked up by playerData.playerId, not by the message id.
        if (NetService.inRoom && NetService.room.playerData.ContainsKey(playerId))
        {
            playerData = NetService.room.playerData[playerId];
        }
        else
        {
            playerData = NetService.localClient;
        }

        // Makes sure playerInfo and slotPrefabs have entries before the indexers below read them.
        GenerateCharacterSlot(playerData);

        var isLocalPlayer = playerId == NetService.localClient.playerId;
        var panel = playerInfo[playerData.playerId];
        var data = playerData.GetProperty<PlayerData>(PlayerProperty.Data);
        panel.Search<Text>("PlayerName").text = data.displayName;

        panel.Search<Button>("ChangeButton").gameObject.SetActive(isLocalPlayer);

        int unitId = playerData.GetProperty<int>(PlayerProperty.UnitId);

        // The unit is shown only if it is in the player's own unit data. A -1 or unowned id takes
        // the else branch, which hides all four icon groups.
        if (data.units.ContainsKey(unitId))
        {
            var unitData = Game.dataModel.units[unitId];
            var selectedUnit = data.units[unitId];

            var classTypeField = panel.Search<Text>("ClassType");
            classTypeField.transform.parent.gameObject.SetActive(true);
            // The localization key is built from the class flags' integer value, the same suffix
            // scheme as the UNITCLASSTYPE_ICON_n headers set in Start.
            classTypeField.text = Localization.GetStringFormat("UNITCLASSTYPE_ICON_{0}",
                                                               (int)unitData.classType);
            classTypeField.transform.parent.GetComponent<Image>().color = unitData.classType.GetClassColor();

            DataDrivenAbility ability;
            // Only WEAPON-action abilities set the weapon icon; if a unit has several, the last
            // one listed wins.
            foreach (var abilityId in unitData.abilities)
            {
                ability = Game.dataModel.abilities[abilityId];
                if (ability.unitAction != DataDrivenAbilityUnitAction.WEAPON)
                    continue;

                Image weaponIcon = panel.Search<Image>("WeaponIcon");
                weaponIcon.transform.parent.gameObject.SetActive(true);
                weaponIcon.sprite = ability.GetUIIcon(true);
            }

            // Equipped items with abilityId -1 are skipped. Only Pack and Belt slots have icons,
            // so items in any other slot are ignored.
            foreach (var itemId in selectedUnit.items)
            {
                var item = data.inventory[itemId];
                if (item.abilityId == -1)
                    continue;

                switch ((EquipmentSlotType)item.equippedSlot)
                {
                    case EquipmentSlotType.Pack:
                        var packIcon = panel.Search<Image>("PackIcon");
                        packIcon.transform.parent.gameObject.SetActive(true);
                        packIcon.sprite = item.GetUIIcon(true);
                        break;
                    case EquipmentSlotType.Belt:
                        var beltIcon = panel.Search<Image>("BeltIcon");
                        beltIcon.transform.parent.gameObject.SetActive(true);
                        beltIcon.sprite = item.GetUIIcon(true);
                        break;
                }
            }

            var unselectedImage = panel.Search<RawImage>("UnselectedImage");
            // Clearing the overlay's color reveals the model rendered behind it.
            unselectedImage.color = Color.clear;

            // Returns the previous model to the Recycler, re-checks the slot entry, and spawns the
            // selected skin, which overwrites the slotPrefabs value.
            RecyclePrefabs(playerData.playerId);
            GenerateCharacterSlot(playerData);
            SpawnPrefab(unitId, selectedUnit.selectedSkin, playerData.playerId);
        }
        else
        {
            var classTypeField = panel.Search<Text>("ClassType");
            classTypeField.transform.parent.gameObject.SetActive(false);

            var weaponIcon = panel.Search<Image>("WeaponIcon");
            weaponIcon.transform.parent.gameObject.SetActive(false);

            var packIcon = panel.Search<Image>("PackIcon");
            packIcon.transform.parent.gameObject.SetActive(false);

            var beltIcon = panel.Search<Image>("BeltIcon");
            beltIcon.transform.parent.gameObject.SetActive(false);
        }

        // Players who left are pruned first, and canvases are forced to rebuild before scaling and
        // reordering. The bonus panel and ready button then reflect the final roster.
        CleanPlayerInfo();
        Canvas.ForceUpdateCanvases();
        RepositionPlayerInfo();
        ConfigureStatBonusPanel();
        SetReadyUpButton();
    }

    void OnRoomDataUpdated(GameMessage msg)
    {
        if (NetService.inRoom)
        {
            switch (Game.Instance.stateMachineGameState.currentState)
            {
                // While the mission loads, only the loading text is set and the method returns
                // early, skipping pruning and the ready button below.
                case GameState.MissionLoading:
                    missionCountdownText.text = Localization.MENU_MISSION_BRIEFING_LOADING;
                    return;
                default:
                    missionCountdownText.text =
                        string.Format(Localization.MENU_MISSION_BRIEFING_COUNTDOWN,
                                      NetService.room.GetProperty<int>(RoomProperty.ReadyCountdown));
                    SetReadyUpButton();

                    // Upper-cased because the mission localization keys and banner sprite names
                    // are built from it in upper case.
                    var missionSystemId =
                        NetService.room.GetProperty<string>(RoomProperty.MissionId).ToUpperInvariant();

                    if (string.IsNullOrEmpty(missionObjective))
                    {
                        var possibleObjs = new List<string>();
                        // Probes objective keys 0 to 19. A returned string equal to its key is
                        // treated as missing, and probing stops at the first missing index above
                        // 0. Index 0 is always added, so the list is never empty. Example: _0, _1,
                        // _2 exist and _3 is missing; three entries are kept and Range(0, 3) picks
                        // 0, 1 or 2.
                        for (var i = 0; i < 20; i++)
                        {
                            var indexKey = string.Format("MISSION_OBJECTIVE_{0}_{1}", missionSystemId, i);
                            var indexedOjbective = Localization.GetString(indexKey);

                            if (indexedOjbective != indexKey || i == 0)
                                possibleObjs.Add(indexedOjbective);
                            else
                                break;
                        }

                        missionObjective = possibleObjs[UnityEngine.Random.Range(0, possibleObjs.Count)];
                    }

                    // The room's MissionName property is itself a localization key.
                    missionNameText.text =
                        Localization.GetString(NetService.room.GetProperty<string>(RoomProperty.MissionName));
                    missionInfoText.text = missionObjective;
                    missionBannerImage.sprite = Game.spriteMap.GetSprite(
                        string.Format("{0}_banner", missionSystemId));

                    break;
            }
        }
        else
        {
            missionCountdownText.text = Localization.MENU_MISSION_BRIEFING_WAITING_FOR_PLAYERS;
        }

        CleanPlayerInfo();
        SetReadyUpButton();
    }

    /// <summary>
    /// Idempotent: it creates the panel and a null model entry only when missing, so calling it
    /// again for a known player changes nothing but the template's visibility.
    /// </summary>
    void GenerateCharacterSlot(NetRoomPlayerData playerData)
    {
        if (!playerInfo.ContainsKey(playerData.playerId))
        {
            var panel = AddChild(characterSlotTemplate);
            panel.SetActive(true);
            playerInfo.AddOrUpdate(playerData.playerId, panel);
        }

        if (!slotPrefabs.ContainsKey(playerData.playerId))
        {
            slotPrefabs.Add(playerData.playerId, null);
        }

        characterSlotTemplate.SetActive(false);
    }

    void UnitSelected(PlayerUnitData unitData)
    {
        // Skipped when the unit is already selected. Otherwise the unit id, skin and level are
        // sent as three separate player properties.
        if (NetService.localClient.GetProperty<int>(PlayerProperty.UnitId) != unitData.unitId)
        {
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId,
                                                  PlayerProperty.UnitId,
                                                  unitData.unitId);
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId,
                                                  PlayerProperty.UnitSkin,
                                                  unitData.selectedSkin);
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId,
                                                  PlayerProperty.UnitLevel,
                                                  unitData.level);
        }
    }

    /// <summary>
    /// The entry itself stays; in OnPlayerPropertyChanged, SpawnPrefab replaces it right after.
    /// </summary>
    void RecyclePrefabs(Guid playerId)
    {
        if (slotPrefabs.ContainsKey(playerId))
        {
            RecyclePrefab(slotPrefabs[playerId]);
        }
    }

    void CleanPlayerInfo()
    {
        // Outside a room nothing is pruned, so the local-only slot survives.
        if (!NetService.inRoom)
            return;

        // Iterates a snapshot of the keys because entries are removed inside the loop, which would
        // break enumeration of the live key collection.
        foreach (var guid in playerInfo.Keys.ToArray())
        {
            var inRoom = NetService.room.playerData.ContainsKey(guid);
            if (inRoom)
                continue;
            if (playerInfo.ContainsKey(guid))
            {
                Destroy(playerInfo[guid]);
                playerInfo.Remove(guid);
            }
            if (slotPrefabs.ContainsKey(guid))
            {
                RecyclePrefab(slotPrefabs[guid]);
                slotPrefabs.Remove(guid);
            }
        }
    }

    void RepositionPlayerInfo()
    {
        // The local slot is moved to sibling index 2; others keep their relative order.
        if (playerInfo.ContainsKey(NetService.localClient.playerId))
            playerInfo[NetService.localClient.playerId].transform.SetSiblingIndex(2);

        var scale = GetComponent<Canvas>().scaleFactor;

        foreach (var pair in playerInfo)
        {
            var isLocalPlayer = pair.Key == NetService.localClient.playerId;
            // The local player's slot is drawn at full scale, and every other slot at 0.75.
            Vector3 targetScale = isLocalPlayer ? Vector3.one : (Vector3.one * .75f);
            pair.Value.transform.localScale = targetScale;
        }
    }

    void ConfigureStatBonusPanel()
    {
        // Outside a room the local client alone counts toward party balance.
        IEnumerable<NetRoomPlayerData> dataList = null;
        if (!NetService.inRoom)
            dataList = new List<NetRoomPlayerData>() { NetService.localClient };
        else
            dataList = NetService.room.playerData.Values.ToList();

        statBonusPanel.SetActive(true);

        var roomHasSupport = false;
        var roomHasTank = false;
        var roomHasDPS = false;

        foreach (var playerData in dataList)
        {
            int unitId = playerData.GetProperty<int>(PlayerProperty.UnitId);
            if (Game.dataModel.units.ContainsKey(unitId))
            {
                var unitData = Game.dataModel.units[unitId];

                // The guards stop a flag from going back to false once any player has that class;
                // a unit with several flags can set several at once.
                if (!roomHasSupport)
                    roomHasSupport = unitData.classType.HasFlag(UnitClassType.SUPPORT);
                if (!roomHasTank)
                    roomHasTank = unitData.classType.HasFlag(UnitClassType.TANK);
                if (!roomHasDPS)
                    roomHasDPS = unitData.classType.HasFlag(UnitClassType.DPS);
            }
        }

        // Each class badge changes only on a transition: it turns white when the class is lost,
        // and flashes in the class color when it is gained. Unchanged states leave the badge
        // alone.
        if (hasSupport)
        {
            if (!roomHasSupport)
                statBonusPanel.Search<Image>("ClassBGSupport").color = Color.white;
        }
        else if (roomHasSupport)
        {
            statBonusPanel.Search<Image>("ClassBGSupport").color =
                UnitClassType.SUPPORT.GetClassColor();
            statBonusPanel.Search<Image>("ClassBGSupport").GrowAndFade(2f, .25f);
        }

        if (hasTank)
        {
            if (!roomHasTank)
                statBonusPanel.Search<Image>("ClassBGTank").color = Color.white;
        }
        else if (roomHasTank)
        {
            statBonusPanel.Search<Image>("ClassBGTank").color = UnitClassType.TANK.GetClassColor();
            statBonusPanel.Search<Image>("ClassBGTank").GrowAndFade(2f, .25f);
        }

        if (hasDPS)
        {
            if (!roomHasDPS)
                statBonusPanel.Search<Image>("ClassBGDPS").color = Color.white;
        }
        else if (roomHasDPS)
        {
            statBonusPanel.Search<Image>("ClassBGDPS").color = UnitClassType.DPS.GetClassColor();
            statBonusPanel.Search<Image>("ClassBGDPS").GrowAndFade(2f, .25f);
        }

        hasSupport = roomHasSupport;
        hasTank = roomHasTank;
        hasDPS = roomHasDPS;

        // Balanced means all three classes are present. Losing balance restores the no-bonus text
        // and the unbalanced particles. Gaining it shows the bonus percentage, truncated: a
        // currencyBalancedPartyBonus of 0.15 displays 15.
        if (partyBalanced)
        {
            partyBalanced = hasSupport && hasTank && hasDPS;
            if (!partyBalanced)
            {
                statBonusPanel.Search<Text>("Bonus").text = Localization.MENU_MISSION_BRIEFING_NO_BONUS;
                statBonusPanel.Search<Text>("Bonus").color = Color.white;

                NebulaBackdrop.SetParticleMode(NebulaBackdrop.ParticleMode.Unbalanced);
            }
        }
        else
        {
            if (hasSupport && hasTank && hasDPS)
            {
                partyBalanced = true;

                statBonusPanel.Search<Text>("Bonus").text =
                    string.Format(Localization.MENU_MISSION_BRIEFING_PARTY_BONUS,
                                  (int)(Game.dataModel.globals.currencyBalancedPartyBonus * 100f));
                statBonusPanel.Search<Text>("Bonus").color = Color.green;

                statBonusPanel.Search<Text>("Bonus").GrowAndFade(2f, .25f);

                NebulaBackdrop.SetParticleMode(NebulaBackdrop.ParticleMode.Balanced);
            }
            else
            {
                statBonusPanel.Search<Text>("Bonus").text = Localization.MENU_MISSION_BRIEFING_NO_BONUS;
                statBonusPanel.Search<Text>("Bonus").color = Color.white;
            }
        }

        // Each listed player's slot shows the dash logo only while the party is balanced.
        foreach (var playerData in dataList)
        {
            if (playerInfo.ContainsKey(playerData.playerId))
                playerInfo[playerData.playerId].Search<RawImage>("DashLogo").enabled = partyBalanced;
        }
    }

    void SetReadyUpButton()
    {
        var show = false;
        // The button shows only if the game state is Load or later in the GameState ordering, the
        // client is in a room, the level is initialized and a unit is chosen (id above -1).
        if (Game.Instance.currentState >= GameState.Load &&
            NetService.inRoom && LevelManager.Initialized &&
            NetService.localClient.GetProperty<int>(PlayerProperty.UnitId) > -1)
        {
            show = true;
        }

        gameObject.Search<Button>("ConfirmButton").transform.parent.gameObject.SetActive(show);
    }

    /// <summary>
    /// Takes a skin instance from the Recycler and parents it under the slot's PrefabParent, turned
    /// 180 degrees about Y. It moves the model to the UI layer and tints local players black and
    /// others grey. Collider size comes from the unit prefab's AstarAgent: height 2 and radius 0.5
    /// give center y 1 and size (0.5, 2, 0.5). The model is then fitted to boundsSize and scaled
    /// up.
    /// </summary>
    GameObject SpawnPrefab(int characterId, int skin, Guid playerId)
    {
        var isLocalPlayer = playerId == NetService.localClient.playerId;
        var modelParent = playerInfo[playerId].transform.Search("PrefabParent");
        var prefab = Recycler.Instantiate(AssetLoader.LoadUnitSkin(characterId, skin));
        prefab.transform.SetParent(modelParent, false);
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        prefab.transform.localScale = Vector3.one;
        prefab.SetLayersRecursively((int)Layer.UI);
        prefab.GetComponentInChildren<Animator>().SetBool(StateAnimator.Headquarters, true);
        var material = prefab.GetComponentInChildren<SkinnedMeshRenderer>().material;
        material.SetFloat("_DiffusePower", 0);
        material.SetColor("_VertTint", isLocalPlayer ? Color.black : Color.grey);

        var astarData = AssetLoader.LoadUnitPrefab(characterId).GetComponent<AstarAgent>();
        var collider = prefab.GetOrAdd<BoxCollider>();
        collider.center = new Vector3(0f, astarData.height * .5f, 0f);
        collider.size = new Vector3(astarData.radius, astarData.height, astarData.radius);

        prefab.transform.FitIntoBounds(new Bounds(Vector3.zero, boundsSize), true);
        prefab.transform.localScale *= unitPrefabScale;

        slotPrefabs[playerId] = prefab;

        return prefab;
    }

    /// <summary>
    /// Null is expected, since slotPrefabs holds null until a model exists. Otherwise SpawnPrefab's
    /// changes are undone: default tint, collider removed, unparented, scale reset, Default layer,
    /// then the model is handed back to the Recycler.
    /// </summary>
    void RecyclePrefab(GameObject prefab)
    {
        if (prefab == null)
        {
            return;
        }

        var material = prefab.GetComponentInChildren<SkinnedMeshRenderer>().material;
        material.SetFloat("_DiffusePower", 0f);
        material.SetColor("_VertTint", Color.black);

        Destroy(prefab.GetComponent<BoxCollider>());
        prefab.transform.SetParent(null);
        prefab.transform.localScale = Vector3.one;
        prefab.SetLayersRecursively((int)Layer.Default);
        Recycler.Recycle(prefab);
    }

    public void BackPressed()
    {
        Game.SwitchState(GameState.MissionSelect);
    }

    public void ConfirmButtonPressed()
    {
        // Marks the local player ready on the network, then closes the briefing.
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.ReadyState, true);
        Close();
    }

    /// <summary>
    /// Requires the local player's slot in playerInfo. The open or closed state is read from
    /// blocksRaycasts.
    /// </summary>
    public void SelectCharacterPressed()
    {
        var button = playerInfo[NetService.localClient.playerId].Search<Button>("ChangeButton");
        var buttonText = button.gameObject.Search<Text>("ChangeButtonText");

        if (unitSelectPanel.blocksRaycasts)
        {
            // Running tweens are completed first, so a fast double press cannot leave a panel
            // stuck mid-slide before the new tween starts.
            DOTween.Complete(unitSelectPanel.transform);
            DOTween.Complete(missionInfoPanel.transform);

            var _unitSelectPanelCanvas = unitSelectPanel.GetComponent<Canvas>();
            CanvasBlurUtility.EndBlur(_unitSelectPanelCanvas);

            unitSelectPanel.alpha = 0f;
            unitSelectPanel.blocksRaycasts = false;

            // The mission info panel starts one screen width to the right and slides to its
            // recorded spot over 0.5 s with a cubic ease-out.
            var targetLoc = missionInfoPanelLocation;
            var startLoc = targetLoc;
            startLoc.x += Screen.width;
            missionInfoPanel.transform.localPosition = startLoc;
            missionInfoPanel.SetActive(true);
            missionInfoPanel.transform.DOLocalMove(targetLoc, .5f).SetEase(Ease.OutCubic);

            buttonText.text = Localization.MENU_MISSION_BRIEFING_SELECT_BUTTON_CHANGE.ToUpperInvariant();
            button.gameObject.SetActive(true);

            EnableRemotePlayers(true);
        }
        else
        {
            // This is the reverse path: blur the unit panel, hide mission info, and slide the unit
            // panel in from one screen width to the right. The local change button and remote
            // slots are hidden while choosing.
            DOTween.Complete(missionInfoPanel.transform);
            DOTween.Complete(unitSelectPanel.transform);

            var _unitSelectPanelCanvas = unitSelectPanel.GetComponent<Canvas>();
            CanvasBlurUtility.BlurHighest(_unitSelectPanelCanvas);

            missionInfoPanel.SetActive(false);
            var targetLoc = characterSelectPanelLocation;
            var startLoc = targetLoc;
            startLoc.x += Screen.width;
            unitSelectPanel.transform.localPosition = startLoc;
            unitSelectPanel.alpha = 1f;
            unitSelectPanel.blocksRaycasts = true;
            unitSelectPanel.transform.DOLocalMove(targetLoc, .5f).SetEase(Ease.OutCubic);

            buttonText.text = Localization.MENU_MISSION_BRIEFING_SELECT_BUTTON_CONFIRM.ToUpperInvariant();
            button.gameObject.SetActive(false);

            EnableRemotePlayers(false);
        }
    }

	/// <summary>
	/// Shows or hides every slot except the local player's, and sets the Headquarters animator flag
	/// on remote models to match. It reads slotPrefabs by the same key, relying on
	/// GenerateCharacterSlot having added both entries together.
	/// </summary>
	void EnableRemotePlayers(bool enabled)
	{
		foreach(var pair in playerInfo)
		{
			if(pair.Key != NetService.localClient.playerId)
			{
				pair.Value.gameObject.SetActive(enabled);
			}
		}

		foreach(var pair in playerInfo)
		{
			if(pair.Key != NetService.localClient.playerId && pair.Value)
			{
				pair.Value.gameObject.SetActive(enabled);

				if(slotPrefabs[pair.Key])
				{
					var animator = slotPrefabs[pair.Key].GetComponentInChildren<Animator>();
					if(animator)
						animator.SetBool(StateAnimator.Headquarters, enabled);
				}
			}
		}
	}
}
