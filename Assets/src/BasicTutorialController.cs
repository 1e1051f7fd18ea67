/*
 * Runs a scripted tutorial mission as a state machine over the TutorialState steps. Each step's
 * enter action fires a UnityEvent hook and adjusts units, HUD and camera. Game messages subscribed
 * in Start feed it: level initialization opens the intro comic, added player units are captured as
 * companions or given god mode, a synergy cast by the spawned unit during the ability steps
 * advances to SynergyAbility, and a revive of the second companion restarts it. Other steps are
 * entered through the public ChangeState with an integer. Update ticks the machine every frame,
 * and completion grants the static item and switches the game to the Mission state after the outro
 * comic closes.
 */
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class BasicTutorialController : CachedMonoBehaviour
{
    /// <summary>
    /// Data ID used for the player's unit: the selected unit index, the spawned unit, the inventory
    /// unit key and the intro overlay index all use it, and units with this ID get god mode without
    /// the attack speed modifier.
    /// </summary>
    private const int tutorialUnit = 17;

    public GameObject introComic;
    public GameObject outroComic;
    public Transform dashSpawnPosition;
    public Transform dashRunToLocation;
    public Transform flyingShip;
    public Transform shipFlyoutCameraParent;

    /// <summary>
    /// Static, so every instance shares one item. It is equipped on tutorialUnit's armor slot,
    /// added to the inventory in DashRunIntroEnter when missing, and broadcast and stored as an
    /// unlocked room item in CompleteEnter.
    /// </summary>
    public static LootedItem item = new LootedItem()
    {
        abilityId = 34,
        allowedClasses = UnitClassType.Ranger | UnitClassType.Soldier,
        classification = ObjectClassification.Player,
        equipmentSet = -1,
        equippedSlot = (byte)EquipmentSlotType.Armor,
        equippedUnit = tutorialUnit,
        id = System.Guid.Parse("00000000-0000-0000-0000-000000000001"),
        level = 1,
        rarity = ItemRarity.Ordinary,
        slotType = EquipmentSlotType.Armor
    };

    public UnityEvent OnIntroComic;
    public UnityEvent OnDashRunIntro;
    public UnityEvent OnLearnToMove;
    public UnityEvent OnLearnToTarget;
    public UnityEvent OnAbilityIntro;
    public UnityEvent OnXenoRevived;

    /// <summary>
    /// FormerlySerializedAs keeps Inspector listeners that were saved under the old field name.
    /// </summary>
    [FormerlySerializedAs("OnDashEnteredSynergyRange")]
    public UnityEvent OnDashShouldUseSynergy;
    public UnityEvent OnDashExitSynergyRange;
    public UnityEvent OnDashFailedSynergy;
    /// <summary>
    /// Same as above: existing scene wiring saved under the old name still loads into this event.
    /// </summary>
    [FormerlySerializedAs("OnDashUsedSynergy")]
    public UnityEvent OnEmmaScraprsKilled;
    public UnityEvent OnSynergyAbility;
    public UnityEvent OnPackAbility;
    public UnityEvent OnComplete;

    StateMachine<TutorialState> stateMachine;
    /// <summary>
    /// Set in DashRunIntroEnter; the ability handler compares casting units against it.
    /// </summary>
    GameUnit dash;
    /// <summary>
    /// Set in OnPlayerGameUnitAdded and null until then, which is why the AI helpers check it
    /// before use.
    /// </summary>
    GameUnit emma;
    GameUnit xeno;
    float originalEmmaChannelDuration;
    bool dashUsedSynergy = false;
    DataDrivenAbilitySpecialData changedAbilityData;
    bool synergyEligible = false;

    /// <summary>
    /// Values are 0 to 8 in declaration order, and ChangeState(int) casts integers straight to
    /// them, so reordering members changes which step an integer caller reaches. ReviveXeno has no
    /// actions registered in Start.
    /// </summary>
    enum TutorialState
    {
        IntroComic,
        DashRunIntro,
        LearnToMove,
        LearnToTarget,
        AbilityIntro,
        SynergyAbility,
        PackAbility,
        Complete,
        ReviveXeno
    }

    void Start()
    {
        // -1 matches no member, so the machine begins outside every step until OnLevelInitialized
        // moves it to IntroComic.
        stateMachine = new StateMachine<TutorialState>((TutorialState)(-1), (x, y) => x == y, x => (int)x);
        // Verbose messages are discarded; only exceptions are reported, through GLog.
        stateMachine
            .OnVerboseLog(m => { })
            .OnException(m => GLog.LogException(GLogCategory.Network, m));

        // States without an update action do nothing per frame; only IntroComic and DashRunIntro
        // poll.
        stateMachine
            .AddStateEnterAction(TutorialState.IntroComic, IntroComicEnter)
            .AddStateUpdateAction(TutorialState.IntroComic, IntroComicUpdate)
            .AddStateEnterAction(TutorialState.DashRunIntro, DashRunIntroEnter)
            .AddStateUpdateAction(TutorialState.DashRunIntro, DashRunIntroUpdate)
            .AddStateEnterAction(TutorialState.LearnToMove, LearnToMoveEnter)
            .AddStateEnterAction(TutorialState.LearnToTarget, LearnToTargetEnter)
            .AddStateEnterAction(TutorialState.AbilityIntro, AbilityIntroEnter)
            .AddStateEnterAction(TutorialState.PackAbility, PackAbilityEnter)
            .AddStateEnterAction(TutorialState.SynergyAbility, SynergyAbilityEnter)
            .AddStateEnterAction(TutorialState.Complete, CompleteEnter);

        // Subscriptions pass this as owner so OnDestroy can drop them all with one UnsubscribeAll
        // call.
        Game.Subscribe(GameEvent.LevelInitialized, OnLevelInitialized, this);
        Game.Subscribe(GameEvent.PlayerGameUnitAdded, OnPlayerGameUnitAdded, this);
        Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnAbilityEvent, this);

        Game.BroadcastMessage(GameEvent.AFFunnel).SetData(FunnelEvent.TutorialMissionStart);

        Game.Subscribe(GameEvent.GameUnitDied, OnGameUnitDied, this);
        Game.Subscribe(GameEvent.GameUnitRevived, OnGameUnitRevived, this);

        if (Menu.Find<Menu_MissionBriefing>())
        {
            Menu.Find<Menu_MissionBriefing>().Close();
        }
        // In a testing mission the local player properties below are left as they are.
        if (Game.testingMission)
        {
            return;
        }

        // Marks the local player as locked in, on a team and ready, with tutorialUnit as the
        // selected unit in slot 0.
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerHasLocked, true);
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerHasSelectedTeam, true);
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerIsReady, true);
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerData, Game.playerData);
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.SelectedUnitIndex, tutorialUnit);
        NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.SelectedSlot, 0);
    }

    void Update()
    {
        stateMachine.UpdateStateMachine();
    }

    void OnDestroy()
    {
        // Removes every subscription made in Start, including the ability subscription if
        // DashUsedSynergy has not already removed it.
        Game.UnsubscribeAll(this);

        // Reset the effects of our instance data object.
        if (changedAbilityData != null)
        {
            ResetEmmaSynergyDuration(changedAbilityData);
        }
    }

    //- GAME EVENTS
    void OnLevelInitialized(GameMessage msg)
    {
        stateMachine.ChangeState(TutorialState.IntroComic);
    }

    void OnGameUnitDied(GameMessage msg)
    {
    }

    void OnPlayerGameUnitAdded(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>(-1);

        // Data IDs 0 and 1 are the companions handled here; tutorialUnit only gets
        // god mode.
        switch (unit.dataID)
        {
            case 0:
            case 1:
                // Timeline for data ID 0: movement locked and intro animation at once, god mode at
                // 1s, unlock at 3.5s, AI enabled at 4s. Data ID 1 is killed on arrival through the
                // Die RPC and gets the same timeline in OnGameUnitRevived.
                if (unit.dataID == 0)
                {
                    emma = unit;
                    emma.LockMovement("tutorial_intro");
                    emma.mAnimator.SetTrigger(StateAnimator.Intro);

                    ThreadedDelegate.ExecuteDelayed(1f, () =>
                    {
                        ApplyGodModeToUnit(emma);
                    });
                    ThreadedDelegate.ExecuteDelayed(3.5f, () =>
                    {
                        emma.UnlockMovement("tutorial_intro");
                    });
                    ThreadedDelegate.ExecuteDelayed(4f, EnabledEmmaAI);
                }
                else
                {
                    xeno = unit;
                    xeno.RPC(NetRPCMethod.Die_GameUnit);
                }
                // Both companions go on the TeamAllyRemote layer. After 0.5s the HP bar label is
                // set from a key built from the data ID, for example 1 gives CHARACTER_NAME_1.
                unit.gameObject.layer = LayerMasks.TeamAllyRemote;
                ThreadedDelegate.ExecuteDelayed(0.5f, () =>
                {
                    unit.GetComponent<HPBar>().SetLabel(Localization.GetStringFormat("CHARACTER_NAME_{0}", unit.dataID));
                });
                break;
            case tutorialUnit:
                ApplyGodModeToUnit(unit);
                break;
        }
    }

    void OnAbilityEvent(GameMessage msg)
    {
        // Casts outside AbilityIntro and SynergyAbility are ignored.
        if (stateMachine.currentState != TutorialState.AbilityIntro &&
            stateMachine.currentState != TutorialState.SynergyAbility)
        {
            return;
        }
        GameUnitDataDrivenAbility unitAbility = msg.Get<GameUnitDataDrivenAbility>(-1);
        DataDrivenAbilityEvent unitAbilityEvent = msg.Get<DataDrivenAbilityEvent>(-1);

        switch (unitAbilityEvent)
        {
            case DataDrivenAbilityEvent.Cast:
                // Only a synergy ability cast by dash counts; DashUsedSynergy unsubscribes this
                // handler, so the transition happens at most once.
                if (unitAbility.unit == dash && unitAbility.isSynergyAbility)
                {
                    DashUsedSynergy();
                }
                break;
            default:
                break;
        }
    }

    void OnGameUnitRevived(GameMessage msg)
    {
        GameUnit unit = msg.Get<GameUnit>(-1);
        // Revives of any other unit are ignored.
        if (unit == xeno)
        {
            xeno.LockMovement("tutorial_intro");
            DisableXenoAI();
            DisableEmmaAI();
            ThreadedDelegate.ExecuteDelayed(1f, () =>
            {
                ApplyGodModeToUnit(xeno);
            });
            OnXenoRevived.Invoke();
            // Listeners are removed after firing so a later revive does not run them again.
            OnXenoRevived.RemoveAllListeners();
            ThreadedDelegate.ExecuteDelayed(3.5f, () =>
            {
                xeno.UnlockMovement("tutorial_intro");
            });
            ThreadedDelegate.ExecuteDelayed(4f, EnabledEmmaAI);
            ThreadedDelegate.ExecuteDelayed(4f, EnabledXenoAI);
            xeno.mAnimator.SetTrigger(StateAnimator.Intro);
        }
    }

    //- STATE CALLBACKS
    void IntroComicEnter()
    {
        // The field is replaced by the spawned instance, so the later Destroy removes the instance
        // rather than the prefab.
        introComic = Instantiate(introComic);
        // One frame later the screen fades to clear and the loading menu closes if it is open.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            FadeToColor.FadeTo(Color.clear, 10f);
            if (Menu.Find<Menu_Loading>())
            {
                Menu.Find<Menu_Loading>().Close();
            }
        });
        // The loop body returns true while the comic stays active. Once the comic has deactivated
        // itself, it is shown again for a fade to white, and when that fade completes the machine
        // moves to DashRunIntro, the comic is destroyed and the screen fades back to clear.
        ThreadedDelegate.ExecuteUpdateLoop(() =>
        {
            if (introComic.activeSelf)
            {
                return true;
            }
            introComic.SetActive(true);
            FadeToColor.FadeTo(Color.white, 10f).onComplete += () =>
            {
                stateMachine.ChangeState(TutorialState.DashRunIntro);
                Destroy(introComic);
                FadeToColor.FadeTo(Color.clear, 5f);
            };
            return false;
        });

        OnIntroComic.Invoke();
    }

    void IntroComicUpdate()
    {
        // Runs every frame of the comic so the HUD canvas stays hidden even if the HUD appears
        // after the step starts.
        if (Menu.Find<HUD>())
        {
            Menu.Find<HUD>().GetComponent<Canvas>().enabled = false;
        }
    }

    void DashRunIntroEnter()
    {
        if (NetService.inRoom)
        {
            // Values are copied to a pooled list first, since removing entries from a dictionary
            // while enumerating its Values collection throws. Each player already marked as
            // spawned is removed from the room's player data.
            var netRoomPlayerData = NetService.room.playerData.Values.ToPooledList();
            foreach (var playerData in netRoomPlayerData)
            {
                if (playerData.GetProperty<bool>(PlayerProperty.PlayerHasSpawned))
                {
                    NetService.room.playerData.Remove(playerData.playerId);
                }
            }
            netRoomPlayerData.ReturnToPool(false);
        }

        // Unequips every inventory item and empties the tutorial unit's item list before the
        // tutorial item is given.
        foreach (var item in Game.playerData.inventory)
        {
            item.Value.equippedUnit = -1;
            item.Value.equippedSlot = 0;
        }
        Game.playerData.units[tutorialUnit].items.Clear();

        //- Add test item to inventory and equip it
        if (!Game.playerData.inventory.ContainsKey(item.id))
        {
            Game.playerData.inventory.Add(item.id, item);
            Game.playerData.units[tutorialUnit].items.Add(item.id);
        }

        // Spawns dash at the spawn point for the local player, and the camera follows it right
        // away.
        dash = AssetLoader.SpawnUnit(NetService.localClient.playerId, tutorialUnit, dashSpawnPosition.position);
        GameCamera.SetTarget(dash.mTransform, true);
        // After initialization dash plays its revive animation; 0.5s later player control is
        // removed, the AI path length limit applies, and dash walks to the run-to location.
        dash.OnGameUnitInitialized.AddListener(u =>
        {
            dash.mAnimator.SetTrigger(StateAnimator.Revive);
            ThreadedDelegate.ExecuteDelayed(0.5f, () =>
            {
                OnDashRunIntro.Invoke();
                dash.canPlayerControl = false;
                dash.mAgent.maxPathLenth = AstarAgent.maxAIPathLength;
                dash.RequestMove(dashRunToLocation, this);
            });
        });
    }

    void DashRunIntroUpdate()
    {
        // Every 30th frame the move request is reissued and the HUD hidden; at 60 frames per
        // second that is twice a second. Arriving does not change state here; LearnToMove is
        // entered through ChangeState.
        if (Time.frameCount % 30 == 0)
        {
            dash.RequestMove(dashRunToLocation, this);
            if (Menu.Find<HUD>())
            {
                Menu.Find<HUD>().GetComponent<Canvas>().enabled = false;
            }
        }
    }

    void LearnToMoveEnter()
    {
        // Resources.Load returns the shared asset, so the flag set here stays on it until the
        // delayed action resets it.
        CharacterIntroData data = Resources.Load<CharacterIntroData>(AssetLoader.GameAssetMap.characterIntroOverlays[tutorialUnit]);
        data.showAutomatically = true;

        dash.mAnimator.SetTrigger(StateAnimator.Intro);
        // Control returns one second before the overlay ends; a duration of 5 gives a delay of 4s.
        // At that point the player path length limit, interaction and the HUD canvas come back.
        ThreadedDelegate.ExecuteDelayed(data.duration - 1f, () =>
        {
            data.showAutomatically = false;
            dash.canPlayerControl = true;
            dash.mAgent.maxPathLenth = AstarAgent.maxPlayerPathLength;
            dash.EnableInteraction();
            OnLearnToMove.Invoke();

            if (Menu.Find<HUD>())
            {
                Menu.Find<HUD>().GetComponent<Canvas>().enabled = true;
            }
        });
    }

    void LearnToTargetEnter()
    {
        OnLearnToTarget.Invoke();
    }

    void AbilityIntroEnter()
    {
        OnAbilityIntro.Invoke();
        // Both companions' AI stays paused until dash casts its synergy ability, which re-enables
        // them in DashUsedSynergy.
        OnDashShouldUseSynergy.Invoke();
        DisableEmmaAI();
        DisableXenoAI();
    }

    void SynergyAbilityEnter()
    {
        OnSynergyAbility.Invoke();
    }

    void PackAbilityEnter()
    {
        OnPackAbility.Invoke();
    }

    void CompleteEnter()
    {
        // Marks the mission-start funnel step done and reports mission completion.
        Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/TutorialPrefabs/EquipTutorialController"));
        Game.BroadcastMessage(GameEvent.AFFunnelDone).SetData(FunnelEvent.TutorialMissionStart);
        Game.BroadcastMessage(GameEvent.AFFunnel).SetData(FunnelEvent.TutorialMissionDone);
        HUD.Instance.GetComponent<Canvas>().enabled = false;
        OnComplete.Invoke();

        // Every player unit is frozen: AI off, player control off, AI path length limit.
        foreach (var unit in GameUnit.playerUnits)
        {
            unit.DisableAI();
            unit.mAgent.maxPathLenth = AstarAgent.maxAIPathLength;
            unit.canPlayerControl = false;
        }

        // Three seconds later the outro comic spawns. The loop waits while it exists and is
        // active, then fades to black over a very long duration and switches to the Mission state.
        ThreadedDelegate.ExecuteDelayed(3f, () =>
        {
            GameObject outro = Instantiate(outroComic);
            ThreadedDelegate.ExecuteUpdateLoop(() =>
            {
                if (outro && outro.activeSelf)
                {
                    return true;
                }
                FadeToColor.FadeTo(Color.black, 10000f);
                Game.SwitchState(GameState.Mission);
                return false;
            });
        });

        // The item is both broadcast as added and stored in the room's unlocked items list.
        Game.BroadcastMessage(GameEvent.AddItem).SetData(item);
        NetService.Instance.SetRoomProperty(RoomProperty.UnlockedItems, new System.Collections.Generic.List<TorlaNex.RocketBoy.Contracts.LootedItem>() { item });
    }

    //- Methods/Events
    void ResetEmmaSynergyDuration(DataDrivenAbilitySpecialData specialData)
    {
        // Restores the value saved in originalEmmaChannelDuration onto the given ability data.
        specialData.value = originalEmmaChannelDuration;
    }

    /// <summary>
    /// Sends passive, non-purgable additive buffs, each under a fresh Guid so none replaces
    /// another: max health +1000000, armor +1 and damage +1000000. Units other than tutorialUnit
    /// also get attack speed -1000000.
    /// </summary>
    void ApplyGodModeToUnit(GameUnit unit)
    {
        System.Guid id = System.Guid.NewGuid();
        unit.RPC(NetRPCMethod.AddStatModifier, id, new DataDrivenAbilityModifierProperty()
        {
            applyType = StatApplyType.Add,
            isBuff = true,
            isPurgable = false,
            isPassive = true,
            type = UnitStatType.MaxHealthModifier,
            value = 1000000f
        });

        id = System.Guid.NewGuid();
        unit.RPC(NetRPCMethod.AddStatModifier, id, new DataDrivenAbilityModifierProperty()
        {
            applyType = StatApplyType.Add,
            isBuff = true,
            isPurgable = false,
            isPassive = true,
            type = UnitStatType.ArmorModifier,
            value = 1f
        });

        id = System.Guid.NewGuid();
        unit.RPC(NetRPCMethod.AddStatModifier, id, new DataDrivenAbilityModifierProperty()
        {
            applyType = StatApplyType.Add,
            isBuff = true,
            isPurgable = false,
            isPassive = true,
            type = UnitStatType.DamageModifier,
            value = 1000000f
        });

        if (unit.dataID != tutorialUnit)
        {
            id = System.Guid.NewGuid();
            unit.RPC(NetRPCMethod.AddStatModifier, id, new DataDrivenAbilityModifierProperty()
            {
                applyType = StatApplyType.Add,
                isBuff = true,
                isPurgable = false,
                isPassive = true,
                type = UnitStatType.AttackSpeedModifier,
                value = -1000000f
            });
        }
    }

    //- PUBLIC METHODS
    public void ChangeState(int newState)
    {
        // No range check: 5 becomes SynergyAbility, and a value outside 0 to 8 is passed on as an
        // unnamed state.
        stateMachine.ChangeState((TutorialState)newState);
    }

    public void DashUsedSynergy()
    {
        dashUsedSynergy = true;
        // Unsubscribing first keeps further synergy casts from calling this method again.
        Game.Unsubscribe(GameEvent.GameUnitAbilityEvent, OnAbilityEvent);
        EnabledEmmaAI();
        EnabledXenoAI();
        ChangeState((int)TutorialState.SynergyAbility);
    }

    public void EmmaScraprsKilled()
    {
        OnEmmaScraprsKilled.Invoke();
    }

    public void DisableEmmaAI()
    {
        // Safe to call before data ID 0 has been added; it does nothing then.
        if (emma)
        {
            emma.DisableAI();
            emma.ResetPath();
        }
    }

    public void EnabledEmmaAI()
    {
        // Disabling first also clears the current path, so the AI restarts from a clean state.
        DisableEmmaAI();
        if (emma)
        {
            emma.EnableAI(true);
        }
    }

    public void DisableXenoAI()
    {
        if (xeno)
        {
            xeno.DisableAI();
            xeno.ResetPath();
        }
    }

    public void EnabledXenoAI()
    {
        DisableXenoAI();
        if (xeno)
        {
            xeno.EnableAI(true);
        }
    }
}
