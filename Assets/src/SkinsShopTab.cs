/*
 * Runs the skins shop in three steps: pick a character, pick one of that character's skins from a
 * list, then preview it. A state machine with an enter action for each step rebuilds the shared
 * shop panel. The back button returns from either later step to character select, and a purchase
 * confirmation sends the tab back to the skin list, which rebuilds it. Awake sets up the state
 * machine and its actions, and Init wires the character buttons. Init must run before the tab is
 * enabled, because OnEnable uses menuInstance.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;

public sealed class SkinsShopTab : ShopTab
{
    private enum State
    {
        CharacterSelect = 0,
        SkinSelect = 1,
        SkinPreview = 2
    }

    public RectTransform characterList;
    public BetterButton[] characterButtons;

    [Header("Skins Shop")]
    public float additionalSkinZoom = 0.5f;

    /// <summary>
    /// Index into both Game.dataModel.units and Game.playerData.units; it stays -1 until a
    /// character button is pressed.
    /// </summary>
    [HideInInspector]
    public int selectedUnitId = -1;

    /// <summary>
    /// Holds a skin's id but is also used as an index into the unit's skins array, so the lookup
    /// relies on each skin's id matching its position. A value of -1 means no skin is chosen.
    /// </summary>
    [HideInInspector]
    public int selectedSkinId = -1;

    private StateMachine<State> state =
        new StateMachine<State>((State)(-1),
                                (x, y) => x == y,
                                (x) => x.GetHashCode());

    /// <summary>
    /// Every enable starts again at character select. The back-button listener is removed in
    /// OnDisable, so repeated enables do not add it twice.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        state.ChangeState(State.CharacterSelect);
        menuInstance.backButton.onClick.AddListener(OnBackButton);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        menuInstance.backButton.onClick.RemoveListener(OnBackButton);
    }

    /// <summary>
    /// Re-entering the skin list rebuilds it, so a skin bought just now gets the owned tint.
    /// </summary>
    protected override void OnPurchaseConfirmed(GameMessage msg)
    {
        state.ChangeState(State.SkinSelect);
    }

    public override void Init(Submenu_Shop shopInstance)
    {
        base.Init(shopInstance);

        for (int i = 0; i < characterButtons.Length; i++)
        {
            // Each button's GameObject name must be a unit index, and a non-numeric name makes
            // int.Parse throw. idx is declared inside the loop, so each listener keeps its own
            // value.
            int idx = int.Parse(characterButtons[i].name);
            UnitData unit = Game.dataModel.units[idx];

            // An npc unit's button gets no click handler; later buttons are still set up.
            if (unit.npc) // Disable un-hirable characters
            {
                continue;
            }
            else if (!unit.enabled)
            {
                continue;
            }

            characterButtons[i].onClick.AddListener(() =>
            {
                selectedUnitId = idx;
                state.ChangeState(State.SkinSelect);
            });
        }
    }

    private void Awake()
    {
        // Lets each OnEnable re-enter character select even when the tab was left in it, so the
        // enter action resets the panel again.
        state.AllowSelfTransitions(State.CharacterSelect);

        state.AddStateEnterAction(State.CharacterSelect, OnCharacterSelectEnter);
        state.AddStateEnterAction(State.SkinSelect, OnSkinSelectEnter);
        state.AddStateEnterAction(State.SkinPreview, OnSkinPreviewEnter);

        // Exceptions thrown inside state actions are logged under the renderer category.
        state.OnException((e) =>
        {
            GLog.LogException(GLogCategory.RENDERER, e);
        });
    }

    private void OnBackButton()
    {
        // In character select the back button does nothing.
        switch (state.currentState)
        {
            case State.SkinSelect:
            case State.SkinPreview:
                state.ChangeState(State.CharacterSelect);
                break;
        }
    }

    private void Update()
    {
        state.UpdateStateMachine();
    }

    private void ShowSelectedSkin()
    {
        // Both ids must already be set, because they are used directly as indexes.
        var unitData = Game.dataModel.units[selectedUnitId];
        var itemData = unitData.skins[selectedSkinId];

        bool playerOwnsItem =
            Game.playerData.units[selectedUnitId].unlockedSkins.Contains(itemData.id);

        menuInstance.SetSelectedItem(itemData, playerOwnsItem);
        menuInstance.SetPreviewItem(AssetLoader.LoadUnitSkin(selectedUnitId, itemData.id));

        Game.BroadcastMessage(GameEvent.TrackSkinEvent)
            .SetData(AnalyticsEvent.SkinPreviewed)
            .SetData(unitData)
            .SetData(itemData);
    }

    private void OnSkinPreviewEnter()
    {
        ShowSelectedSkin();
        menuInstance.ShowNPC(false);
    }

    private void OnCharacterSelectEnter()
    {
        selectedSkinId = -1;

        menuInstance.DestroyGeneratedItems();
        menuInstance.itemList.gameObject.SetActive(false);
        menuInstance.backButton.gameObject.SetActive(false);
        menuInstance.itemTemplate.SetActive(false);
        menuInstance.SetPurchaseButtonEnabled(false);
        menuInstance.ShowNPC(true);
        menuInstance.dropdown.gameObject.SetActive(true);

        characterList.gameObject.ExecuteOnChildren(c => c.SetActive(true));
    }

    /// <summary>
    /// For a character that is not hired, this opens the equip submenu for that character and
    /// returns before any list is built, leaving the state at SkinSelect.
    /// </summary>
    private void OnSkinSelectEnter()
    {
        if (!Game.playerData.units[selectedUnitId].hired)
        {
            var equip = Menu.Display<Submenu_Equip>();
            Menu.Find<Menu_MainPersistent>().LoadSubmenu(equip, true);
            Menu.Find<Menu_MainPersistent>().DoTweenEffects(2, true);

            equip.CharacterSelected(selectedUnitId);
            return;
        }

        menuInstance.DestroyGeneratedItems();

        var unitData = Game.dataModel.units[selectedUnitId];
        menuInstance.gameObject.Search<Text>("NameHeader").text = Localization.MENU_SHOP_HEADER_NAME.ToUpperInvariant();
        menuInstance.gameObject.Search<Text>("SoftCostHeader").text = string.Format("{0} {1}", Localization.CURRENCY_SOFT_SYMBOL, Localization.CURRENCY_SOFT_SHORTNAME.ToUpperInvariant());
        menuInstance.gameObject.Search<Text>("HardCostHeader").text = string.Format("{0} {1}", Localization.CURRENCY_HARD_SYMBOL, Localization.CURRENCY_HARD_SHORTNAME.ToUpperInvariant());


        foreach (var skin in unitData.skins)
        {
            var itemData = skin;
            if (!itemData.enabledInShop) continue;

            // Example: unit 3 with skin 7 reads the keys CHARACTER_3_SKIN_7_NAME and
            // CHARACTER_3_SKIN_7_DESC.
            string itemName = Localization.GetString(string.Format("CHARACTER_{0}_SKIN_{1}_NAME", selectedUnitId, skin.id));
            var listItem = menuInstance.CreateItemListItem(
                skin,
                itemName,
                Localization.GetString(string.Format("CHARACTER_{0}_SKIN_{1}_DESC", selectedUnitId, skin.id)),
                itemData.GetCost(CurrencyType.SoftCurrency).ToString(),
                itemData.GetCost(CurrencyType.GSM).ToString(),
                (value) =>
                {
                    // Only a toggle switching on for a skin other than the one shown moves to
                    // preview. Switching off, or choosing the same skin again, is ignored.
                    if (value)
                    {
                        if (selectedSkinId != itemData.id)
                        {
                            selectedSkinId = itemData.id;
                            ShowSelectedSkin();
                            state.ChangeState(State.SkinPreview);
                        }
                    }
                }
            );

            if (listItem)
            {
                Toggle toggle = listItem.GetComponent<Toggle>();
                // Owned skins are only tinted with the disabled color. The toggle itself stays
                // usable, so owned skins can still be previewed.
                if (Game.playerData.units[selectedUnitId].unlockedSkins.Contains(itemData.id))
                {
                    toggle.targetGraphic.color = toggle.colors.disabledColor;
                }
            }
        }

        menuInstance.itemTemplate.SetActive(false);
        menuInstance.ShowNPC(true);
        menuInstance.dropdown.gameObject.SetActive(false);
        characterList.gameObject.SetActive(false);
        menuInstance.itemList.gameObject.SetActive(true);
        menuInstance.backButton.gameObject.SetActive(true);
        menuInstance.backButton.GetComponent<Animator>().SetInteger("Level", 1);
        menuInstance.purchaseButton.SetText(Localization.GENERIC_PURCHASE);
    }
}
