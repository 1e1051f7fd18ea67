/*
 * An item shop that hosts several ShopTab children, one active at a time through shopIndex. It
 * gives the tabs shared services: list-row creation, purchase-button state, NPC fading and a
 * rotating 3D preview rendered by previewCamera into a RawImage. Awake gathers the tabs and wires
 * a drag on BG that spins the preview. OnEnable subscribes to events and, one frame later, inits
 * and closes every tab before opening the first. Tabs call back into SetSelectedItem,
 * SetPreviewItem and CreateItemListItem, and the purchase button forwards to the current tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using TorlaNex.RocketBoy.Client.Networking;
using TorlaNex.RocketBoy.Contracts;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class Submenu_Shop : Menu
{

    [Header("Submenu_Shop")]
    public GameObject        itemTemplate;

    #region Inspector Fields
    [UnitData]
    [Header("Shared Controls")]
    public int               tallestPlayerUnit; /*< The unit ID of the tallest available player unit */
    public RectTransform     itemList;
    public CanvasGroup       sharedGroup;
    public Text              shopNameText;                   /*< The text field used to display the shop name */
    public Text              shopOwnerNameText;              /*< The text field used to display the NPC's name */
    public Text              shopOwnerDialogText;            /*< The text field used to display the NPC's current message */
    public Text              fundsSoftText;                  /*< The text field used to display player's current funds */
    public Text              fundsHardText;                  /*< The text field used to display player's current funds */
    public BetterButton      backButton;                     /*< The button responsible for triggering a transition back to the next menu */
    public RawImage          renderTexture;
    public Camera            previewCamera;                  /*< The camera that renders the Player Unit preview to a render texture*/

    [Header("Purchase Button")]
    public BetterButton purchaseButton;
    public Sprite       purchaseButtonDisabledSprite;

    #endregion

    #region Instance Fields
    internal IAPProduct selectedProduct;
    internal PurchasableItem selectedItem;
    internal GameObject previewItem;
    private ShopTab[] shops;
    private int shopIndex;

    /// <summary>
    /// Preview spin rate: set from horizontal drag, then eased back toward -0.5 in Update.
    /// </summary>
    private float dragFactor;
    /// <summary>
    /// Tracks each tab-created row by item so DestroyGeneratedItems can remove them all; a second
    /// row for the same item replaces the tracked entry.
    /// </summary>
    private Dictionary<PurchasableItem, GameObject> generatedItems = new Dictionary<PurchasableItem, GameObject>();
    #endregion

    public RBDropdown dropdown { get; private set; }

    #region Properties
    /// <summary>
    /// Valid only after Awake fills shops; ResetState sets shopIndex back to the first tab.
    /// </summary>
    ShopTab currentShop { get { return shops[shopIndex]; } }
    #endregion

    #region Instance Methods
    public override void ResetState()
    {
        base.ResetState(); // reset the state

        Game.BroadcastMessage(GameEvent.StartFunnelEvent).SetData(FunnelEvent.OPEN_ITEMSHOP);
        shopIndex = 0;
    }

    public void SetPurchaseButtonEnabled(bool enabled)
    {
        // A null override shows the button's normal sprite again; disabled shows the dedicated
        // sprite.
        purchaseButton.image.overrideSprite = enabled ? null : purchaseButtonDisabledSprite;
        purchaseButton.enabled = enabled;
        purchaseButton.label.enabled = enabled; // also enable button label
    }

    public void SetSelectedItem(PurchasableItem item, bool ownsItem)
    {
        // Picking an item clears any IAP product selection. Purchase stays enabled only for a
        // non-null item the player does not own.
        selectedProduct = null;

        selectedItem = item;

        SetPurchaseButtonEnabled(selectedItem != null && !ownsItem);
    }

    public void ResetSelectedItem()
    {
        SetSelectedItem(null, false);
        ClearPreviewItem();
        ShowNPC(true);
    }

    public void ShowNPC(bool show)
    {
        currentShop.npc.DOFade(show ? 1 : 0, 0.25f);
        shopOwnerNameText.GetComponentInParent<CanvasGroup>().DOFade(show ? 1 : 0, 0.25f);
        shopOwnerDialogText.GetComponentInParent<CanvasGroup>().DOFade(show ? 1 : 0, 0.25f);

        if(show)
            ClearPreviewItem();
    }

    public void PurchaseButtonPressed()
    {
        currentShop.PurchaseButtonPressed();
    }

    /// <summary>
    /// Expects Header to hold at least three Text components, mapped in hierarchy order to the
    /// three flags.
    /// </summary>
    public void SetItemListHeaderEnabled(bool enabled0, bool enabled1, bool enabled2)
    {
        var texts = itemList.Search<RectTransform>("Header").GetComponentsInChildren<Text>();
        texts[0].enabled = enabled0;
        texts[1].enabled = enabled1;
        texts[2].enabled = enabled2;
    }

    public void ResetItemListColumnHeaders()
    {
        var locTexts = itemList.Search<RectTransform>("Header").GetComponentsInChildren<LocalizedText>();
        locTexts[0].localizationKeyOverride = null;
        locTexts[1].localizationKeyOverride = null;
        locTexts[2].localizationKeyOverride = null;
    }

    public void SetPreviewItem(GameObject prefab)
    {
        var previousPreviewItem = previewItem;
        // The new preview is placed before the old one is destroyed, so the render texture never
        // shows an empty frame.
        previewItem = Recycler.Instantiate(prefab, currentShop.cameraParent.position, currentShop.cameraParent.rotation);
        previewItem.transform.SetParent(currentShop.cameraParent);
        previewItem.transform.localRotation = Quaternion.identity;

        var audioSources = previewItem.GetComponentsInChildren<AudioSource>();

        foreach(AudioSource source in audioSources)
        {
            source.enabled = false;
        }

        var renderer = previewItem.GetComponentInChildren<Renderer>();

        if(renderer)
        {
            // Accessing renderer.material makes a per-object material copy, so zeroing
            // _AmbientFactor affects only this preview.
            renderer.material.SetFloat("_AmbientFactor", 0);
        }

        renderTexture.enabled = true;

        if(currentShop is SkinsShopTab)
        {
            var skinTab = currentShop as SkinsShopTab;
            // Deferred one frame; the layer change and the old preview's destruction wait with it.
            ThreadedDelegate.ExecuteNextFrame(() =>
            {
                var tallestPlayerHeight = Game.dataModel.units[tallestPlayerUnit].GetUnitHeight();
                var currentUnitHeight = Game.dataModel.units[skinTab.selectedUnitId].GetUnitHeight();
                // The camera root drops by 75% of the unit's height, with a floor of 1.5: a unit
                // of height 3 gives 2.25, and one of height 1 gives 1.5.
                var adjustedY = Mathf.Max(currentUnitHeight * 0.75f, 1.5f);

                // The distance that fits the tallest unit's half-height in half the vertical field
                // of view. With height 2 and a 60° FOV that is 1 / tan 30° ≈ 1.73, and a zoom of
                // 0.2 moves the camera to z ≈ 2.08.
                var previewDistanceToCenter = ((tallestPlayerHeight * 0.5f) / Mathf.Tan((previewCamera.fieldOfView * 0.5f) * Mathf.Deg2Rad));
                currentShop.cameraParent.transform.localPosition = new Vector3(0, -adjustedY, previewDistanceToCenter + (previewDistanceToCenter * skinTab.additionalSkinZoom));

                previewItem.SetLayersRecursively(LayerMasks.Player);

                Destroy(previousPreviewItem);
            });
        }
        else
        {
            previewItem.SetLayersRecursively(LayerMasks.Player);

            Destroy(previousPreviewItem);
        }
    }

    public void ClearPreviewItem()
    {
        if(currentShop.cameraParent)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during the
            // loop and every child is reached.
            for(int i = 0; i < currentShop.cameraParent.childCount; i++)
            {
                Destroy(currentShop.cameraParent.GetChild(i).gameObject);
            }

            renderTexture.enabled = false;
        }
    }

    public void DropdownButtonSelected(int index, BetterButton button)
    {
        if(index == shopIndex)
            return;

        var newShop = shops[index];

        // Fade the shared controls out, close the old tab, open the new one, then fade back in.
        // shopIndex changes at once, so currentShop already refers to the new tab while the
        // animation plays.
        var seq = DOTween.Sequence();
        seq.Append(sharedGroup.DOFade(0, 0.25f));
        seq.Append(currentShop.CloseShop(false));
        seq.Append(newShop.OpenShop(false));
        seq.Append(sharedGroup.DOFade(1, 0.25f));

        shopIndex = index;
    }

    public void DestroyGeneratedItems()
    {
        foreach(var pair in generatedItems)
        {
            if(pair.Value)
                Destroy(pair.Value);
        }

        generatedItems.Clear();
    }

    public GameObject CreateItemListItem(PurchasableItem item, string name, string descr, string soft, string hard, UnityEngine.Events.UnityAction<bool> onSelect)
    {
        // Items hidden from the shop get no row and return null, so callers must allow for null.
        if(!item.enabledInShop)
            return null;

        var shopItem = AddChild(itemTemplate); // instantiate the shop item template and add it to the container
        shopItem.Search<Text>("NameText").text = name;
        shopItem.Search<Text>("DescText").text = descr;
        // A cost of "0" shows as blank instead of a zero price.
        shopItem.Search<Text>("SoftCostText").text = soft == "0" ? string.Empty : soft;
        shopItem.Search<Text>("HardCostText").text = hard == "0" ? string.Empty : hard;

        shopItem.GetComponent<Toggle>().onValueChanged.AddListener(onSelect);

        generatedItems.AddOrUpdate(item, shopItem);

        return shopItem;
    }

    protected override void Awake()
    {
        base.Awake();

        shops = GetComponentsInChildren<ShopTab>(true);
        dropdown = GetComponentInChildren<RBDropdown>(true);


        var eventTrigger = mTransform.FindChild("BG").gameObject.AddComponent<EventTrigger>();

        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.Drag;
        // Ignored when nothing is previewed. Dragging right gives a negative factor and turns the
        // preview the other way from a left drag.
        entry.callback.AddListener((baseData) =>
        {
            if(previewItem == null)
                return;

            var pointerData = baseData as PointerEventData;

            dragFactor = -pointerData.delta.x;
        });

        eventTrigger.triggers.Add(entry);

        purchaseButton.onClick.AddListener(PurchaseButtonPressed);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        Game.Subscribe(GameEvent.CurrencyChanged     , OnCurrencyUpdated    );
        Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnPurchaseConfirmed );
        Game.Subscribe(GameEvent.PlayerDataUpdated   , OnPlayerDataUpdated  );

        OnCurrencyUpdated(null);

        // Deferred one frame. Each tab is initialised with this menu and closed instantly, then
        // the first tab opens and the dropdown drawer is opened.
        ThreadedDelegate.ExecuteNextFrame(() =>
            {
                for(int i = 0; i < shops.Length; i++)
                {
                    shops[i].Init(this);
                    shops[i].CloseShop(true);
                }

                shops[0].OpenShop(false);
                GetComponentInChildren<RBDropdown>().SetDrawerOpen(true);
            });
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ClearPreviewItem();

        // Drops the subscriptions made in OnEnable, so enabling again does not add handlers twice.
        Game.UnsubscribeAll(this);

        foreach(var shop in shops)
        {
            shop.gameObject.SetActive(false);
        }
    }
    
    void Update()
    {
        // Eases the drag factor back toward the idle rotation speed
        dragFactor = Mathf.Lerp(dragFactor, -0.5f, Time.deltaTime * 3f);

        if(previewItem)
        {
            // The turn rate is dragFactor × 10 degrees per second, so at rest the preview turns at
            // -5°/s. A drag with delta.x 20 sets the factor to -20, a spin of -200°/s that then
            // decays.
            previewItem.transform.Rotate(Vector3.up * dragFactor * Time.deltaTime * 10);
        }
    }

    void OnPlayerDataUpdated(GameMessage msg)
    {
    }

    void OnPurchaseConfirmed(GameMessage msg)
    {
    }

    void OnCurrencyUpdated(GameMessage msg)
    {
        // Coin is shown as the soft currency and Crystal as the hard one.
        fundsSoftText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_SOFT_SHORTNAME, Localization.CURRENCY_SOFT_SYMBOL, Game.playerData.GetCurrency(CurrencyType.Coin));
        fundsHardText.text = string.Format("{0}: {1}{2}", Localization.CURRENCY_HARD_SHORTNAME, Localization.CURRENCY_HARD_SYMBOL, Game.playerData.GetCurrency(CurrencyType.Crystal));
    }

    #endregion
}
