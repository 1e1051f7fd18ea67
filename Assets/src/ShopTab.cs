/*
 * Base class for the tabs inside Submenu_Shop. Init runs once: it stores the shop and records the
 * anchored position of every descendant. OpenShop and CloseShop slide those descendants in from
 * the left or out to the right, either as a tween or at once. OnEnable resets the shared shop
 * panel and subscribes to purchase confirmations, and OnDisable drops every subscription owned by
 * this object. Subclasses extend Init, PurchaseButtonPressed and OnPurchaseConfirmed.
 */
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[DisallowMultipleComponent]
public abstract class ShopTab : CachedMonoBehaviour
{
    /// <summary>
    /// Set in Init; OnEnable and the purchase path dereference it, so Init must run before the tab
    /// is first enabled.
    /// </summary>
    public Submenu_Shop menuInstance { get; private set; }

    [Header("Base Class")]
    public Transform cameraParent;
    public RawImage npc;

    [SearchableEnum(typeof(Localization.Keys))]
    public Localization.Keys shopKeeperName;

    [SearchableEnum(typeof(Localization.Keys))]
    public Localization.Keys shopKeeperDialog;

    [SearchableEnum(typeof(Localization.Keys))]
    public Localization.Keys shopName;

    private bool initialized;

    /// <summary>
    /// Positions captured in Init. OpenShop treats them as the resting layout and moves everything
    /// back to them.
    /// </summary>
    private Dictionary<RectTransform, Vector2> anchoredPositions = new Dictionary<RectTransform, Vector2>();

    public virtual void PurchaseButtonPressed()
    {
        // A selected item takes priority over a store product; when neither is set, the press does
        // nothing.
        if (menuInstance.selectedItem != null)
        {
            Game.BroadcastMessage(GameEvent.ConfirmItemPurchase).SetData(menuInstance.selectedItem);
        }
        else if (menuInstance.selectedProduct != null)
        {
            Game.PurchaseItem(menuInstance.selectedProduct.productId);
        }
    }

    public virtual void Init(Submenu_Shop shopInstance)
    {
        // Guards against repeated calls, which would otherwise add the same RectTransform keys
        // again and make Dictionary.Add throw.
        if (initialized) return;

        RecacheComponents();
        initialized = true;
        menuInstance = shopInstance;
        StoreChildrenPositionRecursive(transform);
    }

    public virtual Tween OpenShop(bool instant = false)
    {
        if (instant)
        {
            gameObject.SetActive(true);

            foreach (var child in anchoredPositions)
            {
                child.Key.anchoredPosition = child.Value;
            }

            return null;
        }

        var sequence = DOTween.Sequence();
        sequence.OnStart(() => { gameObject.SetActive(true); });

        // Example: with a width of 800, each element starts at x = -1200 and tweens back to its
        // stored x. Durations vary from 0.75 to 1 s, and joined tweens run side by side, so the
        // sequence lasts as long as the slowest one.
        foreach (var child in anchoredPositions)
        {
            var target = child.Value;
            target.x = -mRectTransform.rect.width * 1.5f;
            child.Key.anchoredPosition = target;

            sequence.Join(child.Key.DOAnchorPos(child.Value, UnityEngine.Random.Range(0.75f, 1f))
                .SetEase(Ease.InOutQuad));
        }

        return sequence;
    }

    public virtual Tween CloseShop(bool instant = false)
    {
        if (instant)
        {
            gameObject.SetActive(false);
            return null;
        }

        var sequence = DOTween.Sequence();

        // Elements are not reset first. Each tweens from wherever it is to 1.5 widths right of its
        // stored x, and the next OpenShop puts them back.
        foreach (var child in anchoredPositions)
        {
            var target = child.Value;
            target.x = mRectTransform.rect.width * 1.5f;

            sequence.Join(child.Key.DOAnchorPos(target, UnityEngine.Random.Range(0.75f, 1f))
                .SetEase(Ease.InOutQuad));
        }

        // The tab is deactivated only after the slide finishes, so the tween stays visible.
        sequence.OnComplete(() => { gameObject.SetActive(false); });
        return sequence;
    }

    protected virtual void StoreChildrenPositionRecursive(Transform t)
    {
        // Recurses before recording, so descendants are added ahead of their parent.
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i) as RectTransform;
            if (child.childCount > 0)
            {
                StoreChildrenPositionRecursive(child);
            }

            anchoredPositions.Add(child, child.anchoredPosition);
        }
    }

    protected virtual void OnEnable()
    {
        menuInstance.DestroyGeneratedItems();
        menuInstance.ResetSelectedItem();
        menuInstance.SetPurchaseButtonEnabled(false);
        menuInstance.ShowNPC(true);
        menuInstance.shopOwnerDialogText.text = Localization.GetString(shopKeeperDialog);
        menuInstance.shopOwnerNameText.text = Localization.GetString(shopKeeperName);
        menuInstance.shopNameText.text = Localization.GetString(shopName);
        menuInstance.SetItemListHeaderEnabled(true, true, true);
        menuInstance.ResetItemListColumnHeaders();

        Game.Subscribe(GameEvent.PurchaseItemConfirmed, OnPurchaseConfirmed, this);
    }

    protected virtual void OnDisable()
    {
        Game.UnsubscribeAll(this);
    }

    /// <summary>
    /// Empty hook for subclasses; the subscription in OnEnable sends every confirmation here.
    /// </summary>
    protected virtual void OnPurchaseConfirmed(GameMessage msg)
    {

    }
}
