/*
 * Drives a shop tab that offers one randomly chosen item at a time, hidden until the player taps
 * the prompt. A four-state machine switches the view between hidden, revealed, already-purchased
 * and waiting-on-purchase. Enter actions run the fades and text changes, and update actions
 * refresh a countdown each frame. OnEnable reloads the item from the data model and picks hidden
 * or already-purchased; a tap reveals the item and puts its two prices into the shop's selected
 * item. The purchase button then waits for a confirm or cancel event, reloads the item and picks
 * the state again. Init must run before the first OnEnable, because it builds the state machine
 * and the icon.
 */
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RandomLootShopTab : ShopTab
{
    private enum State
    {
        MysteryItemHidden = 0,
        MysteryItemRevealed,
        ItemAlreadyPurchased,
        WaitingOnPurchase
    }

    [Header("Random Loot Shop")]
    public Text mystery;
    public Text timer;
    public Text tapPrompt;
    public CanvasGroup itemSheetGroup;
    public Text itemName;
    public Text itemCreds;
    public Text itemGSM;
    public Text itemDescription;

    const float TWEEN_TIME = 0.25f;

    private LootedItem item { get { return Game.dataModel.rndLootItem; } }
    private bool playerOwnsItem { get { return Game.dataModel.playerOwnsRndLootItem; } }

    private CanvasGroup iconGroup;
    private LootedItemIcon icon;

    private DateTime timeout;

    private StateMachine<State> state;
    private string tapToRevealStr;

    public override void Init(Submenu_Shop shopInstance)
    {
        base.Init(shopInstance);

        // The start value is not a member of State, so the first ChangeState to any real state is
        // a change and runs that state's enter action.
        state = new StateMachine<State>((State)(-1),
                                        (s1, s2) => s1 == s2,
                                        (s1) => (int)s1);

        state.AddStateEnterAction(State.ItemAlreadyPurchased, () =>
        {
            itemSheetGroup.alpha = 0f;
            iconGroup.DOFade(0.5f, TWEEN_TIME);
            mystery.DOFade(0f, TWEEN_TIME);
            tapPrompt.DOText("Item already purchased!", TWEEN_TIME);
            tapPrompt.raycastTarget = false;
            menuInstance.SetPurchaseButtonEnabled(false);
        });

        // Builds the purchasable entry anew on each reveal, so the soft-currency and GSM prices
        // handed to the shop come from the item that is current at that moment.
        state.AddStateEnterAction(State.MysteryItemRevealed, () =>
        {
            var costs = new System.Collections.Generic.List<PurchaseCost>();
            costs.Add(new PurchaseCost()
            {
                amount = item.GetBuyPrice(),
                currencyType = CurrencyType.SoftCurrency
            });

            costs.Add(new PurchaseCost()
            {
                amount = item.GetBuyPriceGSM(),
                currencyType = CurrencyType.GSM
            });

            menuInstance.selectedItem = new PurchasableItem()
            {
                id = GetIntID(),
                costs = costs,
                enabledInShop = true
            };

            menuInstance.SetPurchaseButtonEnabled(true);

            tapPrompt.DOFade(0f, TWEEN_TIME);
            mystery.DOFade(0f, TWEEN_TIME);

            // From() makes the icon grow from zero to its present scale, and OutBack overshoots
            // slightly before settling.
            icon.rectTransform.DOScale(0f, TWEEN_TIME).From()
                .SetEase(Ease.OutBack);

            iconGroup.DOFade(1f, TWEEN_TIME);
            itemSheetGroup.DOFade(1f, TWEEN_TIME);

            itemName.text = item.name;
            itemCreds.text = item.GetBuyPrice().ToString();
            itemGSM.text = item.GetBuyPriceGSM().ToString();
            itemDescription.text = item.GetDescription();
        });

        state.AddStateEnterAction(State.MysteryItemHidden, () =>
        {
            itemSheetGroup.alpha = 0f;

            mystery.DOColor(Color.white, TWEEN_TIME);
            // The deadline is read again each time the item is hidden, because a purchase or a
            // reload may have moved it.
            timeout = Game.dataModel.nextRndItemTimeout;

            icon.SetItem(item);

            iconGroup.DOFade(0f, TWEEN_TIME);
            icon.rectTransform.DOScale(Vector3.one, TWEEN_TIME);

            tapPrompt.DOColor(Color.white, TWEEN_TIME);
            tapPrompt.DOText(tapToRevealStr, TWEEN_TIME);
            tapPrompt.raycastTarget = true;

            menuInstance.SetPurchaseButtonEnabled(false);
        });

        state.AddStateExitAction(State.MysteryItemHidden, () =>
        {
            tapPrompt.raycastTarget = false;
        });

        // WaitingOnPurchase has no update action, so the countdown text stops changing while a
        // purchase is pending.
        state.AddStateUpdateAction(State.MysteryItemHidden, UpdateTimer);
        state.AddStateUpdateAction(State.MysteryItemRevealed, UpdateTimer);
        state.AddStateUpdateAction(State.ItemAlreadyPurchased, UpdateTimer);

        // Read before any state has run, so it holds the prompt text set up on the component; the
        // hidden state puts it back after the already-purchased message has replaced it.
        tapToRevealStr = tapPrompt.text;

        var trigger = tapPrompt.GetOrAdd<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((d) => { state.ChangeState(State.MysteryItemRevealed); });
        trigger.triggers.Add(entry);

        // Replaces an icon left by an earlier Init call, so a second icon is not stacked under the
        // same parent.
        if (icon)
        {
            Destroy(icon.gameObject);
        }

        icon = item.GenerateIcon(mystery.transform.parent);
        icon.rectTransform.SetToFill();
        iconGroup = icon.GetOrAdd<CanvasGroup>();
    }

    public override void PurchaseButtonPressed()
    {
        state.ChangeState(State.WaitingOnPurchase);

        // Shared by the confirm and cancel handlers: drops this object's subscriptions, reloads
        // the item and goes back to already-purchased or hidden, depending on ownership.
        Action EndAction = () =>
        {
            Game.UnsubscribeAll(this);
            Game.dataModel.ReloadRndItemStoreItem();
            state.ChangeState(playerOwnsItem ? State.ItemAlreadyPurchased : State.MysteryItemHidden);
        };

        Game.Subscribe(GameEvent.PurchaseItemConfirmed, (msg) =>
        {
            // This local shadows the item property; this.item below still refers to the loot item.
            var item = msg.Get<PurchasableItem>();

            // Only a confirmation carrying this tab's id records the seed and unlocks the loot
            // item, but any confirmation still ends the wait.
            if (item.id == GetIntID())
            {
                PlayerPrefs.SetInt("RND_ITEM_LASTPURCHASE_SEED", PlayerPrefs.GetInt("RND_ITEM_LASTSEED"));
                Game.BroadcastMessage(GameEvent.UnlockItem, this.item);
            }
            EndAction();
        }, this);

        Game.Subscribe(GameEvent.PurchaseItemCanceled, (msg) =>
        {
            EndAction();
        });

        base.PurchaseButtonPressed();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        tapPrompt.text = tapToRevealStr;
        iconGroup.DOFade(0, TWEEN_TIME);
        menuInstance.itemList.gameObject.SetActive(false);

        Game.dataModel.ReloadRndItemStoreItem();
        
        state.ChangeState(playerOwnsItem ? State.ItemAlreadyPurchased : State.MysteryItemHidden);
    }

    void Update()
    {
        state.UpdateStateMachine();
    }

    /// <summary>
    /// Example: 3 h 5 min 9 s left shows "03:05:09". Once the deadline has passed, the next
    /// deadline and item are loaded and the icon is swapped without a state change.
    /// </summary>
    private void UpdateTimer(State state)
    {
        var timeLeft = timeout - Game.utcNow;
        timer.text = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);

        if (timeLeft.TotalSeconds < 0)
        {
            timeout = Game.dataModel.nextRndItemTimeout;

            Game.dataModel.ReloadRndItemStoreItem();
            icon.SetItem(item);
        }
    }

    /// <summary>
    /// Reads bytes 12 to 15 of the GUID's byte array as an int. The result is the numeric id given
    /// to the purchasable entry and matched against confirmed purchases.
    /// </summary>
    private int GetIntID()
    {
        return BitConverter.ToInt32(item.id.ToByteArray(), 12);
    }
}
