/*
 * Runs an equip menu as a state machine over five MenuState values: choosing a character, viewing
 * one, choosing a skin, choosing a party aura, and unlocking an unhired character.
 * CharacterSelected stores selectedUnitId and enters ViewingCharacter or UnlockingCharacter. The
 * machine's global enter actions, StateChanged and then SetConfirmButton, rebuild lists, the 3D
 * preview and the set of visible GameObjects for the new state. Inventory items become draggable
 * icons tracked in generatedItems, keyed by their GameObject. Drops and button presses broadcast
 * equip, unequip, sell and purchase requests through Game, and the ItemEquipped, ItemUnequipped
 * and ItemSold events call back into UpdateEquipment to rebuild the grid. Most methods read
 * selectedUnitId, currentClassification and selectedSortMethod as shared selection state.
 */
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using AbilitySystem = TorlaNex.RocketBoy.Contracts.AbilitySystem;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Logic for Equip submenu
/// </summary>
public partial class Submenu_Equip : Menu
{
    [Header("Templates")]
    public GameObject itemTemplate;
    public GameObject listItemTemplate;
    public GameObject charSelectButtonTemplate;
    public GameObject characterStatTemplate;

    [Header("Buttons")]
    public Button confirmButton;
    public RBDropdown sortItemsDropdown;

    [Header("Text")]
    public Text softCurrencyText;
    public Text hardCurrencyText;
    public Text characterNameText;
    public Text characterLevelText;
    public Text characterXPText;
    public Text sellSlotText;
    public Text equipSlotType;

    [Header("Misc")]
    public RectTransform selectedSlotFrame;
    public Slider characterXpSlider;
    public RawImage renderTexture;
    public ToggleGroup itemToggleGroup;
    public DraggableObjectBase itemPanel;
    public DraggableObjectBase sellSlot;
    public Transform cameraParent;
    public Camera previewCamera;
    /// <summary>
    /// Unit id whose height SetPreviewItem uses to work out how far the preview camera sits, so
    /// every character is framed at the same distance.
    /// </summary>
    [UnitData]
    public int tallestPlayerUnit;

    [Header("ItemInfoDisplay")]
    public GameObject itemInfoPanel;
    public Image itemInfoIcon;
    public Text itemInfoName;
    public Text itemInfoRarity;
    public Text itemInfoClass;
    public Text itemInfoDesc;
    public Text itemInfoStats;
    public GameObject itemInfoLockedOverlay;
    public Text itemInfoLockedText;
    public RectTransform itemInfoArrow;

    [Header("CharacterInfoDisplay")]
    public GameObject characterInfoPanel;
    public Text basicAttackDescText;
    public Text synergyDescText;
    public Text bonusDescText;

    [Header("UnlockCharacterDisplay")]
    public Text unlockCharacterNameText;
    public Text unlockCharacterClassText;
    public Text unlockCharacterBioText;
    public Text unlockCharacterBasicText;
    public Text unlockCharacterBasicDescText;
    public Text unlockCharacterSynergyText;
    public Text unlockCharacterSynergyDescText;
    public Text unlockCharacterClassIcon;

    [Header("PartyAuraDisplay")]
    public GameObject partyAuraPanel;
    public GameObject partyAuraSelectionPanel;
    public GameObject partyAuraSelectionTemplate;

    [Header("Display")]
    public MenuStateDisplayItems[] stateDisplayItems;
    public ItemInfoCollection[] itemInfoSlots;
    [SearchableEnum(typeof(UnitStatType))]
    public UnitStatType[] statsToShow;

    public StateMachine<MenuState> menuStateMachine;

    /// <summary>
    /// Looked up again on every access, so it always follows the current selectedUnitId rather than
    /// holding a stale copy.
    /// </summary>
    private PlayerUnitData selPlayerUnitData
    {
        get
        {
            return Game.playerData.units[selectedUnitId];
        }
    }

    /// <summary>
    /// Static data counterpart of selPlayerUnitData, read from the data model under the same
    /// selectedUnitId key.
    /// </summary>
    private UnitData selUnitData
    {
        get
        {
            return Game.dataModel.units[selectedUnitId];
        }
    }

    /// <summary>
    /// Character select buttons built by GenerateCharacterButtons, kept so the next rebuild can
    /// destroy them before creating new ones.
    /// </summary>
    private List<GameObject> characterButtons = new List<GameObject>();
    /// <summary>
    /// Rows created for the skin and party aura lists; ClearGeneratedItemList destroys them when
    /// either list state is entered again.
    /// </summary>
    private List<GameObject> generatedListItems = new List<GameObject>();
    /// <summary>
    /// Maps each instantiated item icon to its inventory item. Drop handlers go from the dragged
    /// GameObject to the item by key, while the reverse lookups use FirstOrDefault and scan every
    /// entry.
    /// </summary>
    private Dictionary<GameObject, LootedItem> generatedItems = new Dictionary<GameObject, LootedItem>();
    /// <summary>
    /// One value Text per entry of statsToShow, filled once in Awake and rewritten by
    /// SetCharacterStats.
    /// </summary>
    private Dictionary<UnitStatType, Text> generatedStatDisplay = new Dictionary<UnitStatType, Text>();
    /// <summary>
    /// Starts at 0 until a character is picked; OnEquipmentUpdated treats -1 as no selection and
    /// does nothing.
    /// </summary>
    private int selectedUnitId;
    /// <summary>
    /// Skin id highlighted while in ChoosingSkin; set back to -1 after a skin is equipped or the
    /// player backs out.
    /// </summary>
    private int selectedSkin;
    /// <summary>
    /// Grid filter: GenerateItemSlots shows only items whose slotType has this flag, plus items
    /// already equipped on the selected unit.
    /// </summary>
    private EquipmentSlotType currentClassification = EquipmentSlotType.Headgear;
    private LootedItem selectedItem;
    private GameObject previewItem;
    private int selectedSortMethod;
    private bool inTutorial;

    /// <summary>
    /// While true, UpdateEquipment moves equipped icons into their slots one frame later instead of
    /// immediately.
    /// </summary>
    private bool isFirstEquipmentUpdate = true;

    /// <summary>
    /// Turntable speed of the preview model. Drags set it and Update eases it back toward an idle
    /// value.
    /// </summary>
    private float dragFactor;

    protected override void Awake()
    {
        base.Awake();

        // (MenuState)(-1) matches no enum member, so the machine starts outside every defined
        // state. The lambdas supply equality and an int conversion for MenuState.
        menuStateMachine = new StateMachine<MenuState>(
        (MenuState)(-1),
        (a, b) =>
        {
            return a == b;
        },
        x => (int)x)
        .OnVerboseLog(m =>
        {
        })
        .OnException(e =>
        {
            GLog.LogException(GLogCategory.UI, e);
        })
        .AddGlobalEnterAction(StateChanged)
        .AddGlobalEnterAction(SetConfirmButton);
        // Stat rows must exist before any state that calls SetCharacterStats, because that method
        // only writes into rows already in generatedStatDisplay.
        GenerateCharacterButtons();
        GenerateStatDisplay();

        menuStateMachine.ChangeState(MenuState.ChoosingCharacter);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Every subscription passes this as owner, so the single UnsubscribeAll(this) in OnDisable
        // removes all five.
        Game.Subscribe(GameEvent.CurrencyChanged, OnCurrencyUpdated, this);
        Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnPurchasedConfirmed, this);

        Game.Subscribe(GameEvent.ItemEquipped, OnEquipmentUpdated, this);
        Game.Subscribe(GameEvent.ItemUnequipped, OnEquipmentUpdated, this);
        Game.Subscribe(GameEvent.ItemSold, OnEquipmentUpdated, this);

        // The subscription only reports later changes, so the currency labels are filled once here
        // for the current balance.
        OnCurrencyUpdated();

        // Uses the implicit bool conversion of a Unity object: true when any
        // EquipTutorialController exists in the scene. In that case the dropTags lists of the item
        // panel and sell slot are emptied.
        inTutorial = FindObjectOfType<EquipTutorialController>();
        if(inTutorial)
        {
            itemPanel.dropTags.Clear();
            sellSlot.dropTags.Clear();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // The preview model lives outside this menu's hierarchy under cameraParent, so it is
        // destroyed here explicitly.
        ClearPreviewItem();
        Game.UnsubscribeAll(this);
    }

    public override void ResetState()
    {
        // Returning to ChoosingCharacter runs StateChanged, which clears the preview and resets
        // which GameObjects are visible.
        SetState(MenuState.ChoosingCharacter);
        base.ResetState();
    }

    private void Update()
    {
        menuStateMachine.UpdateStateMachine();

        // A press anywhere except on an item icon closes the info panels. Clicking an icon keeps
        // it as the selected object, so the panel its click handler opens stays visible.
        if (EventSystem.current.currentSelectedGameObject == null || !generatedItems.ContainsKey(EventSystem.current.currentSelectedGameObject))
        {
            if (Input.GetMouseButtonDown(0))
            {
                CloseOverlayPanels();
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    CloseOverlayPanels();
                }
            }
        }

        // Eases dragFactor toward -0.5 by a fraction deltaTime*3 of the remaining gap each frame.
        // Rotation is dragFactor*10 degrees per second, so the idle spin settles at -5 degrees per
        // second around world up, and a drag value of -120 decays back to that.
        dragFactor = Mathf.Lerp(dragFactor, -0.5f, Time.deltaTime * 3f);
        if (cameraParent)
            cameraParent.transform.Rotate(Vector3.up * dragFactor * Time.deltaTime * 10f, Space.World);
    }

    /// <summary>
    /// Handler for equip, unequip and sell events, and also called directly when a state or
    /// classification changes.
    /// </summary>
    private void OnEquipmentUpdated(GameMessage msg = null)
    {
        if (selectedUnitId == -1)
        {
            return;
        }

        UpdateEquipment();
    }

    /// <summary>
    /// Only unit purchases are handled. One frame later the buttons are rebuilt and the current
    /// unit is selected again, so a newly hired unit moves from UnlockingCharacter to
    /// ViewingCharacter.
    /// </summary>
    private void OnPurchasedConfirmed(GameMessage msg)
    {
        var item = msg.Get<PurchasableItem>();

        if(item is UnitData)
        {
            ThreadedDelegate.ExecuteNextFrame(() =>
            {
                GenerateCharacterButtons();
                CharacterSelected(selectedUnitId);
            });
        }
    }

    private void OnCurrencyUpdated(GameMessage msg = null)
    {
        // Formats as "short name: symbol amount" using the player's current balance.
        softCurrencyText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_SOFT_SHORTNAME, Localization.CURRENCY_SOFT_SYMBOL, Game.playerData.GetCurrency(CurrencyType.Soft));
        hardCurrencyText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_HARD_SHORTNAME, Localization.CURRENCY_HARD_SYMBOL, Game.playerData.GetCurrency(CurrencyType.Hard));
    }

    /// <summary>
    /// Rebuilds the item grid for the current filter, then moves each item equipped on the selected
    /// unit into the slot frame whose slot number matches, and refreshes stats and the party aura
    /// panel.
    /// </summary>
    private void UpdateEquipment()
    {
        GenerateItemSlots();
        CloseOverlayPanels();

        // Cleanup
        generatedItems.RemoveAll(q => q.Key == null);
        foreach (var slot in itemInfoSlots)
        {
            // (clear + white) * 0.5 gives grey at half alpha, the placeholder look for an empty
            // slot; slots that receive an item are set fully clear below.
            slot.image.color = (Color.clear + Color.white) * 0.5f;
        }

        LootedItem partyAuraItem = null;

        // Populate with new icons
        foreach (var guid in selPlayerUnitData.items)
        {
            // Item ids listed on the unit but absent from the inventory are skipped rather than
            // looked up.
            if (!Game.playerData.inventory.ContainsKey(guid))
            {
                continue;
            }
            var item = Game.playerData.inventory[guid];

            // Party auras stay out of the grid; the one equipped on this unit feeds the separate
            // aura panel. If several match, the last one wins.
            if (item.slotType == EquipmentSlotType.PartyAura && item.equippedUnit == selectedUnitId)
            {
                partyAuraItem = item;
            }

            // Display item if it is equipped on one of our items
            for (int i = 0; i < itemInfoSlots.Length; i++)
            {
                if (itemInfoSlots[i].slot == item.equippedSlot)
                {
                    itemInfoSlots[i].image.color = Color.clear;

                    // Reuses the grid icon when one exists for this item, otherwise creates an
                    // unlocked icon only to show it in the slot.
                    GameObject itemButton = generatedItems.FirstOrDefault(q => q.Value == item).Key;
                    if (itemButton == null)
                    {
                        itemButton = GenerateDraggableItem(item, false);
                    }
                    itemButton.GetComponentInChildren<LootedItemIcon>().ShowText(false);
                    // Forces a layout pass so the icon's transform is current before it is
                    // reparented under the slot.
                    Canvas.ForceUpdateCanvases();

                    DraggableObjectBase dragDrop = itemButton.GetComponent<DraggableObjectBase>();
                    // Copied to a per-iteration local so the closure, which may run a frame later,
                    // still sees this slot index.
                    int j = i;
                    System.Action dragDropAction = () =>
                    {
                        if (dragDrop && itemInfoSlots[j].image)
                        {
                            dragDrop.TransferParent(itemInfoSlots[j].image.transform.parent, true);
                            dragDrop.transform.localScale = Vector3.one;
                        }
                    };
                    // Only during the first pass is the move deferred to the next frame;
                    // afterwards icons move right away.
                    if (isFirstEquipmentUpdate)
                    {
                        ThreadedDelegate.ExecuteNextFrame(dragDropAction);
                    }
                    else
                    {
                        dragDropAction();
                    }
                }
            }
            // Cleared at the end of the first outer iteration, so within the very first update
            // only the first listed item takes the deferred path.
            isFirstEquipmentUpdate = false;
        }

        SetCharacterStats();
        SetPartyAuraInfo(partyAuraPanel, partyAuraItem);
    }

    /// <summary>
    /// Builds one stat row per entry of statsToShow, labelled with a key such as
    /// UNITSTATTYPE_SHORT_3 for stat value 3. A repeated entry makes Dictionary.Add throw. The
    /// template is hidden afterwards so only the clones show.
    /// </summary>
    private void GenerateStatDisplay()
    {
        foreach (var stat in statsToShow)
        {
            GameObject buttonObject = this.AddChild(characterStatTemplate);
            buttonObject.Search<Text>("StatName").text = Localization.GetStringFormat("UNITSTATTYPE_SHORT_{0}", (int)stat).ToUpperInvariant();

            generatedStatDisplay.Add(stat, buttonObject.Search<Text>("StatValue"));
            generatedStatDisplay[stat].text = string.Empty;
        }
        characterStatTemplate.SetActive(false);
    }

    /// <summary>
    /// Creates a new instance for our unit data and displays them
    /// </summary>
    private void GenerateCharacterButtons()
    {
        // Destroys the previous buttons first, so rebuilding after a purchase does not duplicate
        // them.
        foreach (GameObject item in characterButtons)
        {
            Destroy(item);
        }
        characterButtons.Clear();
        List<UnitData> list = Game.dataModel.units.Values.ToList();
        // Each button is moved to first sibling in sorted order, which reverses it in the
        // hierarchy: a sorted list A, B, C ends up as C, B, A.
        list.Sort((x, y) => Game.dataModel.SortCharactersForUI(x.id, y.id));
        foreach (UnitData d in list)
        {
            // Non-player units and disabled units get no button.
            if (d.npc)
                continue;

            if (!d.enabled)
                continue;

            // Copied into a local so each button's click closure selects its own unit.
            int id = ((PurchasableItem)d).id;

            GameObject buttonObject = this.AddChild(charSelectButtonTemplate);
            var btnComponent = buttonObject.GetComponent<Button>();
            btnComponent.onClick.AddListener(() =>
            {
                CharacterSelected(id);
            });
            btnComponent.SetText(Localization.GetStringFormat("CHARACTER_NAME_{0}", id));
            buttonObject.Search<Image>("UnitImage").sprite = d.GetUIIcon();
            buttonObject.transform.SetAsFirstSibling();
            characterButtons.Add(buttonObject);
        }
        charSelectButtonTemplate.SetActive(false);
    }

    /// <summary>
    /// Masks which equipment is displayed to the game system
    /// </summary>
    private void GenerateItemSlots()
    {
        // Destroys every grid icon and empties generatedItems, then creates icons for inventory
        // items that pass the party aura, classification and ownership filters. Finally it sorts
        // them.
        foreach (var key in generatedItems)
        {
            Destroy(key.Key);
        }
        generatedItems.Clear();

        int count = 0;

        // Loop through the player's equipment inventory
        foreach (var item in Game.playerData.inventory)
        {
            // Party auras go in their own separate panel
            var iItem = item.Value;
            if (iItem.slotType == EquipmentSlotType.PartyAura)
            {
                continue;
            }

            // Default values
            bool equippedOnOtherCharacter = false;
            bool isOnCurrentCharacter = false;
            bool locked = false;

            // Determine if this item needs to be locked
            // Items are locked if they are of a higher level than the character or of the incorrect unit type
            if ((item.Value.allowedClasses & selUnitData.classType) != selUnitData.classType)
            {
                locked = true;
            }
            else if (item.Value.level > selPlayerUnitData.level)
            {
                locked = true;
            }

            // Determine if the item is equipped on another character
            // OR if it is equipped on our current selected character
            foreach (var id in Game.playerData.units)
            {
                if (!id.Value.items.Contains(item.Key))
                {
                    continue;
                }

                if (id.Key != selectedUnitId)
                {
                    equippedOnOtherCharacter = true;
                    break;
                }
                else
                {
                    isOnCurrentCharacter = true;
                    break;
                }
            }

            // Force display of items that are equipped on the selected unit,
            // even if it's not the right classification
            if (!iItem.slotType.HasFlag(currentClassification) && !isOnCurrentCharacter)
            {
                continue;
            }

            // Don't display equipment that is equipped on other characters
            if (equippedOnOtherCharacter)
            {
                continue;
            }

            // Update item display
            if (!generatedItems.ContainsValue(iItem))
            {
                GenerateDraggableItem(iItem, locked);
                count++;
            }
            else
            {
                SetDraggableItemActions(generatedItems.FirstOrDefault(q => q.Value == iItem).Key, iItem, locked);
            }
        }

        // Hides the template after cloning so the clones stay active but the template itself does
        // not show in the grid.
        itemTemplate.SetActive(false);

        // Re-sorts with the last chosen method and replays the pop-in animation.
        SortItems(selectedSortMethod, true);
    }

    /// <summary>
    /// Creates an icon for an item and registers it in generatedItems. Its drop tag is the
    /// slotType's integer as text, for example "4" for value 4, which OnItemDroppedOntoSlot parses
    /// back into the slot type it requests.
    /// </summary>
    private GameObject GenerateDraggableItem(LootedItem item, bool locked)
    {
        GameObject buttonObject = this.AddChild(itemTemplate);
        LootedItemIcon button = DGUIExtensions.GenerateIcon(item, buttonObject.transform);
        DraggableObjectBase dragDrop = buttonObject.GetComponent<DraggableObjectBase>();
        dragDrop.dropTags.Clear();
        dragDrop.dropTags.Add(((int)item.slotType).ToString());

        // Captures the sell slot label at creation time; OnEndDragging restores exactly this text.
        string originalSellText = sellSlotText.text;

        dragDrop.OnBeginDragging.AddListener(() =>
        {
            // While an item is dragged, the sell slot shows what selling it would pay, in white.
            sellSlotText.text = string.Format(Localization.MENU_EQUIP_SELL_ITEM_PRICE, string.Format("{0}{1}", Localization.CURRENCY_SOFT_SYMBOL, DGUIExtensions.GetSellPrice(item))).UIColorString(Color.white);
        });
        dragDrop.OnEndDragging.AddListener(() =>
        {
            sellSlotText.text = originalSellText;
        });

        // Applies the lock overlay, drop tag and click handler that GenerateItemSlots also
        // reapplies to existing icons.
        SetDraggableItemActions(buttonObject, item, locked);

        // At the end we add the item to our generated list
        generatedItems.Add(buttonObject, item);

        return buttonObject;
    }

    /// <summary>
    /// Configures an icon's drop tag, lock overlay and click handler. A locked icon carries only
    /// the "sell" tag, so OnItemDroppedOntoSlot refuses to equip it while the sell slot still takes
    /// it. The overlay reads the class icon for a class mismatch, otherwise the experience label
    /// for a level shortfall.
    /// </summary>
    private void SetDraggableItemActions(GameObject buttonObject, LootedItem item, bool locked)
    {
        DraggableObjectBase dragDrop = buttonObject.GetComponent<DraggableObjectBase>();
        dragDrop.dropTags.Clear();
        dragDrop.dropTags.Add(((int)item.slotType).ToString());

        Transform overlay = buttonObject.Search<Transform>("UnavailableOverlay");
        overlay.gameObject.SetActive(locked);

        string overlayText = string.Empty;

        if (locked)
        {
            dragDrop.dropTags.Clear();
            dragDrop.dropTags.Add("sell");

            PlayerUnitData unit = Game.playerData.units[selectedUnitId];
            UnitData unitData = Game.dataModel.units[selectedUnitId];
            string labelText = string.Empty;
            if (!item.allowedClasses.HasFlag(unitData.classType))
            {
                labelText = DGUIExtensions.GetClassIcon(item.allowedClasses);
                overlayText = string.Format(Localization.MENU_EQUIP_LEVEL_CLASS_LOCK, DGUIExtensions.GetClassNames(item.allowedClasses, '/'));
            }
            else if (item.level > unit.level)
            {
                labelText = Localization.GENERIC_EXPERIENCE_SHORT.ToUpperInvariant();
                overlayText = Localization.MENU_EQUIP_LEVEL_REQUIREMENT_LOCK;
            }

            overlay.GetComponentInChildren<Text>().text = labelText;
            // Moving the overlay to last sibling draws it on top of the item icon.
            overlay.SetAsLastSibling();
        }

        // Clears earlier listeners so reapplying actions to the same icon does not stack several
        // click handlers.
        buttonObject.GetComponent<Button>().onClick.RemoveAllListeners();
        buttonObject.GetComponent<Button>().onClick.AddListener(delegate
        {
            // The classification switch runs first because it rebuilds the grid and closes the
            // overlay panels. Selecting afterwards keeps the info panel open.
            if (currentClassification != item.slotType)
            {
                EquipmentClassificationSet((int)item.slotType);
            }
            ItemSelected(item, overlayText);
        });
    }

    /// <summary>
    /// Sorts our item display based off whatever method has been chosen
    /// </summary>
    private void SortItems(int method, bool animate = true)
    {
        selectedSortMethod = method;
        var sorted = generatedItems.Where(q => q.Value != null && q.Value.equippedSlot < 0).ToList();

        var unitClassType = Game.dataModel.units[selectedUnitId].classType;
        switch (method)
        {
            // from best rarity to worst
            case 0:
                sorted = sorted
                    .OrderByDescending(q => q.Value.allowedClasses.HasFlag(unitClassType))      // First sorted by whether or not we can equip it
                    .ThenByDescending(q => q.Value.rarity)                                      // Then by rarity
                    .ToList();
                break;

            // from highest level to lowest
            case 1:
                sorted = sorted
                    .OrderByDescending(q => q.Value.allowedClasses.HasFlag(unitClassType))      // First sorted by whether or not we can equip it
                    .ThenByDescending(q => q.Value.level)                                       // Then by level
                    .ToList();
                break;

            // from highest stats power to lowest
            case 2:
                sorted = sorted
                    .OrderByDescending(q => q.Value.allowedClasses.HasFlag(unitClassType))      // First sorted by whether or not we can equip it
                    .ThenByDescending(q => q.Value.stats.Sum(x => x.value))                     // Then by stats power
                    .ToList();
                break;
        }

        // Entries without an item go after the sorted ones.
        sorted.AddRange(generatedItems.Where(q => q.Value == null));

        for (int i = 0; i < sorted.Count; i++)
        {
            sorted[i].Key.transform.SetSiblingIndex(i);
            if (animate)
            {
                // Kills any running tween before restarting from zero scale. Each icon waits 0.1 s
                // per index, so the eleventh icon starts after one second.
                sorted[i].Key.transform.DOKill(false);
                sorted[i].Key.transform.localScale = Vector3.zero;
                sorted[i].Key.transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(0.1f * i);
            }
            else
            {
                // Without animation, icons are snapped to full scale in case an earlier tween left
                // them smaller.
                sorted[i].Key.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Called when we enter a new state in our menu state machine.
    /// </summary>
    /// <param name="newState"></param>
    private void StateChanged(MenuState newState)
    {
        // Any state entry closes the item and character info panels first.
        CloseOverlayPanels();

        switch (newState)
        {
            case MenuState.ChoosingCharacter:
                ClearPreviewItem();
                break;
            case MenuState.ViewingCharacter:
                // Level 1 makes the back button show that it leads to character selection.
                SetBackButtonLevel(1);

                SetPreviewItem(AssetLoader.LoadUnitSkin(selectedUnitId, selPlayerUnitData.selectedSkin));

                characterNameText.text = Localization.GetString(string.Format("CHARACTER_NAME_{0}", selectedUnitId));
                SetCharacterStats();
                // Rebuilds the grid and slots for the newly viewed unit; the -1 guard does not
                // apply here.
                OnEquipmentUpdated();
                break;
            case MenuState.ChoosingSkin:
                SetBackButtonLevel(2);

                // Destroys rows left from a previous skin or aura list before building the skin
                // rows.
                ClearGeneratedItemList();

                // Starts from the equipped skin, so confirming without picking another re-equips
                // it.
                selectedSkin = selPlayerUnitData.selectedSkin;

                foreach (var se in selUnitData.skins)
                {
                    // A skin is listed if it is sold in the shop or already unlocked.
                    var unlocked = selPlayerUnitData.unlockedSkins.Contains(se.id);
                    if (!se.enabledInShop && !unlocked)
                        continue;

                    var data = se;
                    GameObject buttonObject = this.AddChild(listItemTemplate);


                    // Text display
                    string nameText = Localization.GetString(string.Format("CHARACTER_{0}_SKIN_{1}_NAME", selectedUnitId, data.id));
                    if (!se.enabledInShop && !unlocked)
                    {
                        nameText += "(DEBUG)";
                    }

                    buttonObject.Search<Text>("NameText").text = nameText;
                    buttonObject.Search<Text>("DescText").text = Localization.GetString(string.Format("CHARACTER_{0}_SKIN_{1}_DESC", selectedUnitId, data.id));

                    // Actions
                    Toggle button = buttonObject.GetComponent<Toggle>();
                    // Turning a row on previews that skin and labels the confirm button EQUIP when
                    // it is unlocked, or PURCHASE when it is not.
                    button.onValueChanged.AddListener(value =>
                    {
                        if (value)
                        {
                            selectedSkin = data.id;
                            SetPreviewItem(AssetLoader.LoadUnitSkin(selectedUnitId, data.id));
                            if (selPlayerUnitData.unlockedSkins.Contains(selectedSkin))
                            {
                                confirmButton.SetText(Localization.GENERIC_EQUIP.ToUpperInvariant());
                            }
                            else
                            {
                                confirmButton.SetText(Localization.GENERIC_PURCHASE.ToUpperInvariant());
                            }
                        }
                    });

                    // The toggle group keeps only one skin row on at a time.
                    button.group = itemToggleGroup;
                    // Setting isOn to true after the listener is attached fires onValueChanged for
                    // the equipped skin's row, which loads its preview.
                    button.isOn = selPlayerUnitData.selectedSkin == data.id;

                    generatedListItems.Add(buttonObject);
                }
                listItemTemplate.SetActive(false);
                break;
            case MenuState.ChoosingPartyAura:
                ClearGeneratedItemList();

                // Show party auras that are either unowned by any character or owned by the selected character
                var partyAuras = Game.playerData.inventory
                    .Where(q => q.Value.slotType == EquipmentSlotType.PartyAura)
                    .Where(q => q.Value.equippedUnit == -1 || q.Value.equippedUnit == selectedUnitId)
                    .Select(q => q.Value)
                    .ToList();

                for (int i = 0; i < partyAuras.Count; i++)
                {
                    var partyAura = partyAuras[i];

                    GameObject buttonObject = this.AddChild(partyAuraSelectionTemplate);

                    // The button toggles: it unequips the aura if this unit holds it, otherwise
                    // equips it with slot value 32. Both paths return to ViewingCharacter only
                    // after the request reports success.
                    buttonObject.Search<Button>("SetAuraButton").onClick.AddListener(() =>
                    {
                        if (partyAura.equippedUnit == selectedUnitId)
                        {
                            Game.BroadcastMessage(GameEvent.RequestUnequipItem, partyAura).OnSuccess(() =>
                            {
                                SetState(MenuState.ViewingCharacter);
                            });
                        }
                        else
                        {
                            Game.BroadcastMessage(GameEvent.RequestEquipItem, partyAura, selectedUnitId, 32).OnSuccess(() =>
                            {
                                SetState(MenuState.ViewingCharacter);
                            });
                        }
                    });

                    SetPartyAuraInfo(buttonObject, partyAura);

                    // Rows pop in one after another: the first starts after 0.25 s and each later
                    // row 0.1 s after the one before.
                    buttonObject.transform.localScale = Vector3.zero;
                    buttonObject.transform.DOScale(1f, 0.25f).SetEase(Ease.OutQuad).SetDelay(0.25f + 0.1f * i);

                    generatedListItems.Add(buttonObject);
                }
                partyAuraSelectionTemplate.SetActive(false);

                SetBackButtonLevel(2);
                break;
            case MenuState.UnlockingCharacter:
                {
                    // Picks the first non-hidden basic attack and the first non-hidden synergy
                    // ability. If none match, FirstOrDefault yields 0, and the localization keys
                    // are built with 0.
                    var abilityDict = Game.dataModel.abilities;
                    int basicAbility = selUnitData.abilities.
                        FirstOrDefault(x => abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.BasicAttack) && !abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Hidden));
                    int synergyAbility = selUnitData.abilities.
                        FirstOrDefault(x => abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Synergy) && !abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Hidden));

                    characterNameText.text = Localization.GetString(string.Format("CHARACTER_NAME_{0}", selectedUnitId));
                    SetCharacterStats();
                    unlockCharacterNameText.text = Localization.GetString(string.Format("CHARACTER_NAME_{0}", selectedUnitId));
                    unlockCharacterClassText.text = DGUIExtensions.GetClassNames(selUnitData.classType, '/');
                    unlockCharacterClassIcon.text = DGUIExtensions.GetClassIcon(selUnitData.classType);
                    unlockCharacterBioText.text = Localization.GetString(string.Format("CHARACTER_BIO_{0}", selectedUnitId));
                    unlockCharacterBasicText.text = Localization.GetStringFormat("ABILITY_NAME_{0}", basicAbility);
                    unlockCharacterSynergyText.text = Localization.GetStringFormat("ABILITY_NAME_{0}", synergyAbility);
                    unlockCharacterBasicDescText.text = Localization.GetStringFormat("ABILITY_DESC_{0}", basicAbility);
                    unlockCharacterSynergyDescText.text = Localization.GetStringFormat("ABILITY_DESC_{0}", synergyAbility);

                    SetPreviewItem(AssetLoader.LoadUnitSkin(selectedUnitId, selPlayerUnitData.selectedSkin));
                }
                break;
        }

        // OrderBy on a bool puts entries for the new state last. First then takes the first entry
        // for newState and throws if the array has none. Each object is shown when its entry is
        // for newState or when the new state's entry also lists it.
        stateDisplayItems = stateDisplayItems.OrderBy(q => q.state == newState).ToArray();
        var forcedItems = stateDisplayItems.First(q => q.state == newState);
        for (int i = 0; i < stateDisplayItems.Length; i++)
        {
            for (int j = 0; j < stateDisplayItems[i].enabledItems.Length; j++)
            {
                // Null array slots are skipped by Unity's implicit bool check.
                if (stateDisplayItems[i].enabledItems[j])
                    stateDisplayItems[i].enabledItems[j].SetActive(stateDisplayItems[i].state == newState || forcedItems.enabledItems.Contains(stateDisplayItems[i].enabledItems[j]));
            }
        }
    }

    /// <summary>
    /// Sets the back button display so it is clear which panel we will go back to if the button is pressed
    /// </summary>
    private void SetBackButtonLevel(int level)
    {
        // Waits a frame before looking up the BackButton Animator and setting its "Level" integer.
        ThreadedDelegate.ExecuteNextFrame(() =>
        {
            GameObject button = this.Search<Animator>("BackButton").gameObject;
            button.GetComponent<Animator>().SetInteger("Level", level);
        });
    }

    /// <summary>
    /// Runs after StateChanged on every state entry. ChoosingCharacter and ChoosingPartyAura keep
    /// the current label. In ViewingCharacter the button's parent is hidden for a hired unit;
    /// otherwise the button is labelled as a purchase.
    /// </summary>
    private void SetConfirmButton(MenuState newState)
    {
        switch (newState)
        {
            case MenuState.ChoosingCharacter:
            case MenuState.ChoosingPartyAura:
                break;

            case MenuState.ViewingCharacter:
                if (Game.playerData.units[selectedUnitId].hired)
                {
                    confirmButton.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    confirmButton.SetText(Localization.GENERIC_PURCHASE.ToUpperInvariant());
                }
                break;

            case MenuState.ChoosingSkin:
                confirmButton.SetText(Localization.GENERIC_EQUIP.ToUpperInvariant());
                break;

            case MenuState.UnlockingCharacter:
                confirmButton.SetText(Localization.GENERIC_PURCHASE.ToUpperInvariant());
                break;

            default:
                confirmButton.SetText(Localization.MENU_HEADQUARTERS_CONFIRM.ToUpperInvariant());
                break;
        }
    }

    /// <summary>
    /// Destroys the skin or aura rows and empties the list so the next list state starts fresh.
    /// </summary>
    private void ClearGeneratedItemList()
    {
        foreach (GameObject item in generatedListItems)
        {
            Destroy(item);
        }
        generatedListItems.Clear();
    }

    /// <summary>
    /// Writes each stat row and the level and XP display for the selected unit.
    /// </summary>
    private void SetCharacterStats()
    {
        UnitData unitData = Game.dataModel.units[selectedUnitId];
        PlayerUnitData unitStats = Game.playerData.units[selectedUnitId];

        foreach (KeyValuePair<UnitStatType, Text> item in generatedStatDisplay)
        {
            int val = -1;
            // Attack power comes from the unit's inherent damage at its level; every other stat
            // from the final stat function with 0 as its last argument.
            if (item.Key == UnitStatType.AttackPower)
            {
                val = GameStatFunctions.GetUnitInherentDamage(unitStats.level, Game.dataModel.units[unitStats.unitId]);
            }
            else
            {
                val = GameStatFunctions.GetPlayerUnitFinalStatValue(item.Key, Game.dataModel.units[unitStats.unitId], unitStats.level, unitStats, 0);
            }

            // Shows magnitude only: a computed -5 is displayed as 5.
            val = Mathf.Abs(val);

            item.Value.text = val.ToString();
        }

        // totalExp is the XP at which the current level starts, nextExp where the next one starts.
        // With thresholds 100 and 250 and experience 175, the text reads 175/250 and the slider
        // (175-100)/(250-100) = 0.5.
        float totalExp = StatFunctions.GetXPForLevel(unitStats.level, Game.dataModel.globals);
        float nextExp = StatFunctions.GetXPForLevel(unitStats.level + 1, Game.dataModel.globals);

        characterLevelText.text = string.Format("{0} {1}", Localization.GENERIC_LEVEL_SHORT, unitStats.level);
        characterXPText.text = string.Format("{0}/{1}", unitStats.experience, nextExp);
        characterXpSlider.value = (unitStats.experience - totalExp) / (nextExp - totalExp);
    }

    /// <summary>
    /// Fills and opens the item info panel and hides the preview render texture while it shows.
    /// Non-empty overlayText also shows the lock overlay with that text.
    /// </summary>
    private void ItemSelected(LootedItem item, string overlayText = "")
    {
        // Skips only when both the item and the lock text are unchanged, since the same item can
        // carry different lock text for another unit.
        if (this.selectedItem == item && itemInfoLockedText.text == overlayText)
        {
            return;
        }
        this.selectedItem = item;
        itemInfoIcon.sprite = selectedItem.GetUIIcon(false);
        itemInfoName.text = selectedItem.GetNiceName(false, true, true);
        itemInfoRarity.text = selectedItem.rarity.GetRarityText(true);
        itemInfoClass.text = selectedItem.allowedClasses.GetClassNames('/');
        itemInfoDesc.text = selectedItem.GetDescription();
        itemInfoStats.text = selectedItem.GetStats();
        // Turning the panel off and then on runs its OnDisable and OnEnable even when it was
        // already open.
        itemInfoPanel.gameObject.SetActive(false);
        itemInfoPanel.gameObject.SetActive(true);

        renderTexture.enabled = false;

        if (string.IsNullOrEmpty(overlayText))
        {
            itemInfoLockedOverlay.SetActive(false);
            itemInfoLockedText.text = string.Empty;
        }
        else
        {
            itemInfoLockedOverlay.SetActive(true);
            itemInfoLockedText.text = overlayText;
        }

        // Kills the closing tween so the arrow grows back to full width.
        itemInfoArrow.DOKill(false);
        itemInfoArrow.DOScaleX(1f, 0.25f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Clearing selectedItem also lets SetPreviewItem's deferred step reposition the preview again.
    /// </summary>
    private void CloseOverlayPanels()
    {
        selectedItem = null;
        itemInfoPanel.gameObject.SetActive(false);
        renderTexture.enabled = true;

        itemInfoArrow.DOKill(false);
        itemInfoArrow.DOScaleX(0f, 0.1f);
        characterInfoPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills a party aura display with an item, or with the empty state for null. It serves both
    /// the main aura panel and each row in the aura list. Ticks from an earlier call are destroyed
    /// first, and new ones are cloned from the slider's first child.
    /// </summary>
    private void SetPartyAuraInfo(GameObject panel, LootedItem item)
    {
        Image image = panel.Search<Image>("PartyAuraIcon");
        Text name = panel.Search<Text>("PartyAuraName");
        Text description = panel.Search<Text>("PartyAuraDesc");
        TickSlider usesSlider = panel.GetComponentInChildren<TickSlider>();
        Button equipButton = panel.Search<Button>("SetAuraButton");

        equipButton.interactable = true;

        // Destroys all currently instantiated prefabs
        for (int i = 0; i < usesSlider.ticks.Length; i++)
        {
            // Skips ticks that are already destroyed; each tick's parent object is what gets
            // removed.
            if (usesSlider.ticks[i])
            {
                Destroy(usesSlider.ticks[i].transform.parent.gameObject);
            }
        }

        GameObject itemTemplate = usesSlider.transform.GetChild(0).gameObject;

        // In case we pass in a null item, we just set the display mechanisms to be hidden
        if (item == null)
        {
            image.gameObject.SetActive(false);
            name.text = Localization.MENU_EQUIP_NO_PARTY_AURA;
            description.text = string.Empty;

            // When nothing is equipped, the text also tells whether the inventory holds no auras
            // at all, in which case the set button is disabled.
            var partyAuras = Game.playerData.inventory
                .Where(q => q.Value.slotType == EquipmentSlotType.PartyAura)
                .ToList();

            if (partyAuras.Count == 0)
            {
                name.text = Localization.MENU_EQUIP_NO_PARTY_AURA_IN_INVENTORY;
                equipButton.interactable = false;
            }
        }
        else
        {
            var partyAura = item as LootedPartyAura;
            // A non-aura item or an unknown aura data id falls back to the empty display by
            // calling this method again with null.
            if (partyAura == null)
            {
                SetPartyAuraInfo(panel, null);
                return;
            }

            PartyAuraData partyAuraData = null;
            if (!Game.dataModel.partyAuras.TryGetValue(partyAura.partyAuraDataId, out partyAuraData))
            {
                SetPartyAuraInfo(panel, null);
                return;
            }

            image.gameObject.SetActive(true);
            image.sprite = partyAura.GetUIIcon();
            name.text = partyAura.GetNiceName(false, false, false);
            description.text = partyAura.GetDescription();

            List<GameObject> ticks = new List<GameObject>();
            // One tick per maximum charge. The fill is remaining over maximum: 1 of 3 gives 0.33
            // and red, 2 of 3 gives 0.67 and yellow, 3 of 3 is white.
            for (int i = 0; i < partyAuraData.charges; i++)
            {
                ticks.Add(this.AddChild(itemTemplate));
            }
            usesSlider.ticks = ticks.Select(q => q.Search<Image>("FG")).ToArray();
            usesSlider.value = (float)partyAura.charges / (float)partyAuraData.charges;

            if (usesSlider.value < 0.4f)
            {
                usesSlider.SetColor(0, 1, Color.red);
            }
            else if (usesSlider.value < 0.7f)
            {
                usesSlider.SetColor(0, 1, Color.yellow);
            }
            else
            {
                usesSlider.SetColor(0, 1, Color.white);
            }

            // Only list rows relabel their button; on the main panel the button text is left as it
            // is.
            if (panel != partyAuraPanel)
            {
                if (partyAura.equippedUnit == selectedUnitId)
                {
                    equipButton.SetText(Localization.GENERIC_UNEQUIP.ToUpperInvariant());
                }
                else
                {
                    equipButton.SetText(Localization.MENU_EQUIP_PARTY_SET_AURA.ToUpperInvariant());
                }
            }
        }

        itemTemplate.SetActive(false);
    }

    /// <summary>
    /// Fills the character info panel with the first non-hidden basic and synergy abilities. The
    /// bonus text is keyed by the synergy ability's id.
    /// </summary>
    public void ShowCharacterInfo()
    {
        var abilityDict = Game.dataModel.abilities;
        int basicAbility = selUnitData.abilities.
            FirstOrDefault(x => abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.BasicAttack) && !abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Hidden));
        int synergyAbility = selUnitData.abilities.
            FirstOrDefault(x => abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Synergy) && !abilityDict[x].behaviors.HasFlag(AbilitySystem.DataDrivenAbilityBehavior.Hidden));

        basicAttackDescText.text = Localization.GetStringFormat("ABILITY_DESC_{0}", basicAbility);
        synergyDescText.text = Localization.GetStringFormat("ABILITY_DESC_{0}", synergyAbility);
        bonusDescText.text = Localization.GetStringFormat("ABILITY_BONUS_{0}", synergyAbility);


        characterInfoPanel.gameObject.SetActive(true);
    }

    #region Button Methods

    /// <summary>
    /// Returns an icon to the grid under the panel's first child and re-sorts it without animation.
    /// If the item was equipped on a slot or a unit, an unequip request is broadcast.
    /// </summary>
    public void OnItemDroppedIntoPanel(DraggableObjectBase item, DraggableObjectBase slot)
    {
        if (generatedItems.ContainsKey(item.gameObject))
        {
            item.TransferParent(slot.transform.GetChild(0), false);
            SortItems(selectedSortMethod, false);

            LootedItem itemData = generatedItems[item.gameObject];
            if (itemData.equippedSlot > -1 || itemData.equippedUnit > -1)
            {
                Game.BroadcastMessage(GameEvent.RequestUnequipItem, itemData);
            }
        }
    }

    /// <summary>
    /// Refuses locked icons (first tag "sell") and the sell slot. Otherwise it parses the slot's
    /// first tag as the slot type and requests equipping on the selected unit; int.Parse throws for
    /// non-numeric text.
    /// </summary>
    public void OnItemDroppedOntoSlot(DraggableObjectBase item, DraggableObjectBase slot)
    {
        if (item.dropTags.Count > 0 && item.dropTags[0] == "sell")
        {
            return;
        }
        if (slot.dropTags.Contains("sell"))
        {
            return;
        }

        if (generatedItems.ContainsKey(item.gameObject))
        {
            int slotType = int.Parse(slot.dropTags[0]);
            Game.BroadcastMessage(GameEvent.RequestEquipItem, generatedItems[item.gameObject], selectedUnitId, slotType);
        }
    }

    /// <summary>
    /// Requests the sale and re-sorts at once; the grid itself is rebuilt when the ItemSold event
    /// arrives.
    /// </summary>
    public void OnItemDroppedToSell(DraggableObjectBase item, DraggableObjectBase slot)
    {
        if (generatedItems.ContainsKey(item.gameObject))
        {
            Game.BroadcastMessage(GameEvent.RequestSellItem, generatedItems[item.gameObject]);
            SortItems(selectedSortMethod);
        }
    }

    /// <summary>
    /// Goes back one level by state. ChoosingCharacter has no case, so pressing back there does
    /// nothing here.
    /// </summary>
    public void BackButtonPressed()
    {
        switch (menuStateMachine.currentState)
        {
            case MenuState.ChoosingSkin:
                // Leaving the skin list discards the highlighted skin, and re-selecting the unit
                // refreshes it before returning to ViewingCharacter.
                selectedSkin = -1;
                CharacterSelected(selectedUnitId);
                SetState(MenuState.ViewingCharacter);
                break;
            case MenuState.ViewingCharacter:
                SetState(MenuState.ChoosingCharacter);
                break;

            case MenuState.ChoosingPartyAura:
                SetState(MenuState.ViewingCharacter);
                break;

            case MenuState.UnlockingCharacter:
                SetState(MenuState.ChoosingCharacter);
                break;
        }
    }

    /// <summary>
    /// Called when the equip/buy button is pressed from the menu.
    /// </summary>
    public void ConfirmPressed()
    {
        // Confirms by state. For a skin, an unlocked one is equipped and, after success, the menu
        // returns to the character view. A locked one gets a purchase request for the entry found
        // by indexing selUnitData.skins with selectedSkin. An unhired unit gets a purchase
        // request.
        switch (menuStateMachine.currentState)
        {
            case MenuState.ChoosingSkin:
                if (selPlayerUnitData.unlockedSkins.Contains(selectedSkin))
                {
                    Game.BroadcastMessage(GameEvent.RequestEquipSkin, selectedSkin, selectedUnitId).OnSuccess(() =>
                    {
                        selectedSkin = -1;
                        SetState(MenuState.ViewingCharacter);
                    });
                }
                else
                {
                    Game.BroadcastMessage(GameEvent.RequestPurchaseItem, selUnitData.skins[selectedSkin]);
                }
                break;

            case MenuState.ViewingCharacter:
                if (!Game.playerData.units[selectedUnitId].hired)
                {
                    Game.BroadcastMessage(GameEvent.RequestPurchaseItem, Game.dataModel.units[selectedUnitId]);
                }
                break;

            case MenuState.UnlockingCharacter:
                Game.BroadcastMessage(GameEvent.RequestPurchaseItem, selUnitData);
                break;
        }
    }
    #endregion

    #region Dropdown Methods
    /// <summary>
    /// Re-sorts with the chosen method and copies the chosen option's text onto the dropdown
    /// button.
    /// </summary>
    public void SortItemsSelected(int index, BetterButton button)
    {
        // determine sort method
        SortItems(index);
        sortItemsDropdown.Search<BetterButton>("DropdownButton").SetText(button.GetComponentInChildren<Text>().text);
    }

    /// <summary>
    /// Index 1 opens the leaderboards submenu; index 0 does nothing.
    /// </summary>
    public void MenuDropdownSelected(int index, BetterButton button)
    {
        switch (index)
        {
            case 0:
                break;
            case 1:
                Display<Submenu_Leaderboards>();
                break;
        }
    }

    /// <summary>
    /// Switches the grid filter to a slot type and rebuilds the grid. It returns early only when
    /// the slot is unchanged and icons already exist, so the first call with an empty grid still
    /// builds it. The header uses a key such as EQUIPMENTSLOTTYPE_2.
    /// </summary>
    public void EquipmentClassificationSet(int slot)
    {
        if ((int)currentClassification == slot && generatedItems.Count > 0)
        {
            return;
        }

        currentClassification = (EquipmentSlotType)slot;
        OnEquipmentUpdated();

        equipSlotType.text = string.Format("{0} {1}", Localization.GENERIC_EQUIP, Localization.GetStringFormat("EQUIPMENTSLOTTYPE_{0}", slot)).ToUpperInvariant();

        ItemInfoCollection targetSlot = itemInfoSlots.FirstOrDefault(q => q.slot == slot);
        if (targetSlot != null)
        {
            // Waits a frame, then slides the highlight frame to the matching slot's position.
            ThreadedDelegate.ExecuteNextFrame(() =>
            {
                selectedSlotFrame.DOKill(false);
                selectedSlotFrame.DOMove(targetSlot.image.transform.parent.position, 0.25f, false).SetEase(Ease.OutBack);
            });
        }
    }
    #endregion

    #region Confirm Button Methods

    /// <summary>
    /// Sets the selection before changing state, because both states' enter actions read
    /// selectedUnitId through selPlayerUnitData and selUnitData.
    /// </summary>
    public void CharacterSelected(int id)
    {
        selectedUnitId = id;

        // If the player doesn't own the character, we start the unlock process for it
        if (!selPlayerUnitData.hired)
        {
            menuStateMachine.ChangeState(MenuState.UnlockingCharacter);
        }
        else
        {
            menuStateMachine.ChangeState(MenuState.ViewingCharacter);
        }
    }

    public void EquipSkinPressed()
    {
        menuStateMachine.ChangeState(MenuState.ChoosingSkin);
    }

    public void SetPartyAuraPressed()
    {
        SetState(MenuState.ChoosingPartyAura);
    }

    #endregion

    /// <summary>
    /// Creates a preview on the character select menu of the currently selected character
    /// </summary>
    /// <param name="prefab">Prefab to instantiate</param>
    public void SetPreviewItem(GameObject prefab)
    {
        GameObject previousPreviewItem = this.previewItem;

        // The camera is detached from its parent, keeping its world position, and reset to unit
        // scale before the new model is placed under cameraParent.
        previewCamera.transform.SetParent(null, true);
        previewCamera.transform.localScale = Vector3.one;

        this.previewItem = Recycler.Instantiate(prefab, cameraParent.position, cameraParent.rotation);
        this.previewItem.transform.SetParent(cameraParent);
        this.previewItem.transform.localPosition = Vector3.zero;
        this.previewItem.transform.localRotation = Quaternion.identity;
        this.previewItem.transform.localScale = prefab.transform.localScale;

        Animator animator = this.previewItem.GetComponentInChildren<Animator>();
        foreach (AudioSource audioSource in this.previewItem.GetComponentsInChildren<AudioSource>())
        {
            audioSource.enabled = false;
        }
        if (this.previewItem.GetComponentInChildren<MeshRenderer>())
        {
            // Sets _AmbientFactor to 0 on the first mesh renderer's material instance; reading
            // .material gives that renderer its own copy.
            this.previewItem.GetComponentInChildren<MeshRenderer>().material.SetFloat("_AmbientFactor", 0);
        }
        if (this.previewItem.GetComponentInChildren<SkinnedMeshRenderer>())
        {
            this.previewItem.GetComponentInChildren<SkinnedMeshRenderer>().material.SetFloat("_AmbientFactor", 0);
        }

        if (animator)
        {
            animator.SetBool(StateAnimator.Headquarters, true);

            // Advances the animator by one second so the headquarters pose is applied before the
            // first rendered frame.
            animator.Update(1);
        }

        renderTexture.enabled = true;

        ThreadedDelegate.ExecuteNextFrame(delegate
        {
            // While an item info panel is open, the preview is not repositioned; only the old
            // model is removed.
            if (selectedItem != null)
            {
                Destroy(previousPreviewItem);
                return;
            }

            SkinnedMeshRenderer meshRenderer = this.previewItem.GetComponentInChildren<SkinnedMeshRenderer>();
            if (meshRenderer)
            {
                UnitData tallestPlayerUnitData = Game.dataModel.units[tallestPlayerUnit];
                float tallestUnitActiveHeight = tallestPlayerUnitData.GetUnitHeight();

                UnitData target = Game.dataModel.units[selUnitData.id];

                float targetActiveHeight = target.GetUnitHeight();
                // The vertical drop is three quarters of the unit's height, at least 1.5: a height
                // of 3 gives 2.25, a height of 1 gives 1.5.
                float xOffset = Mathf.Max((targetActiveHeight * 0.75f), 1.5f);

                // Distance at which half the tallest unit's height fills half the field of view:
                // height 4 at 60 degrees gives 2 / tan(30°) ≈ 3.46, and adding 10% places the
                // camera at about 3.81.
                float tallestDistance = tallestUnitActiveHeight * 0.5f / Mathf.Tan(previewCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);

                cameraParent.transform.localPosition = new Vector3(0, -xOffset, tallestDistance + (tallestDistance * 0.1f));
            }
            else
            {
                // Models without a skinned mesh are shifted so their child named Root sits at the
                // parent's origin.
                this.previewItem.transform.localPosition -= this.previewItem.transform.FindChild("Root").localPosition;
            }

            this.previewItem.SetLayersRecursively(LayerMasks.Player);

            Destroy(previousPreviewItem);
        });
    }

    /// <summary>
    /// After Destroy, the field still references the object, but Unity's null check treats it as
    /// absent from then on.
    /// </summary>
    public void ClearPreviewItem()
    {
        if (this.previewItem)
        {
            Destroy(this.previewItem);
        }
    }

    public void SetState(MenuState state)
    {
        menuStateMachine.ChangeState(state);
    }

    /// <summary>
    /// A pointer drag sets the turntable speed straight from horizontal movement: a 12 pixel move
    /// right gives -12, which spins at -120 degrees per second until Update eases it back.
    /// </summary>
    public void OnCharacterDrag(BaseEventData eventData)
    {
        if (previewItem)
        {
            var ped = eventData as PointerEventData;
            dragFactor = -ped.delta.x;
        }
    }

    /// <summary>
    /// Pairs a slot number, compared with items' equippedSlot and with EquipmentClassificationSet's
    /// argument, with the placeholder image whose parent hosts the equipped icon.
    /// </summary>
    [System.Serializable]
    public class ItemInfoCollection
    {
        public int slot;
        public Image image;
    }

    /// <summary>
    /// Lists the GameObjects StateChanged shows for one menu state; all other listed objects are
    /// hidden on entry.
    /// </summary>
    [System.Serializable]
    public class MenuStateDisplayItems
    {
        public MenuState state;
        public GameObject[] enabledItems;
    }

    public enum MenuState
    {
        ChoosingCharacter,
        ViewingCharacter,
        ChoosingSkin,
        ChoosingPartyAura,
        UnlockingCharacter
    }
}
