/*
 * Shows a player their newly unlocked rewards as animated previews, and opens any crate among them
 * with a tap-driven animation first. SetItems queues rewards and starts a display only when both
 * groups are hidden, so the groups' active flags are the dialog's busy state. ShowUnlockedItems
 * sorts crates to the front and takes one crate per call. A crate goes through DoCrateAnimation,
 * which waits on taps from OnCrateTapped and then shows the crate's populated items. Other rewards
 * are shown together by DisplayItems, and the queue is emptied. Anything left behind a crate stays
 * queued until ShowUnlockedItems runs again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;

public class Menu_RedeemItemsDialog : Menu {
    /// <summary>
    /// Pending rewards of mixed types. DisplayItems fills in LootedItem, PurchasableItem and
    /// PurchaseCost entries; any other type still gets a preview, left as the template made it.
    /// </summary>
    [System.NonSerialized] public List<object> items = new List<object>();
    public GameObject viewItemsGroup;
    public GameObject openCrateGroup;
    public Transform crateParent;
    public GameObject itemTemplate;
    public Button continueButton;
    /// <summary>
    /// Set by OnCrateTapped. DoCrateAnimation clears it before each wait, so only taps made after
    /// that point count.
    /// </summary>
    private bool tappedCrate;
    /// <summary>
    /// Previews from the last DisplayItems call, destroyed at the start of the next one.
    /// </summary>
    private List<GameObject> itemPreviews = new List<GameObject>();

    /// <summary>
    /// Hiding both groups here leaves the dialog idle, which lets the first SetItems call start a
    /// display.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        this.viewItemsGroup.SetActive(false);
        this.openCrateGroup.SetActive(false);
        this.itemTemplate.SetActive(false);
    }

    private void DisplayItems(List<object> itemsToShow) {
        this.viewItemsGroup.SetActive(true);
        this.openCrateGroup.SetActive(false);

        foreach (GameObject obj in this.itemPreviews) {
            Object.Destroy(obj);
        }

        this.itemPreviews.Clear();

        for (int i = 0; i < itemsToShow.Count; i++) {
            GameObject newItemPreview = this.AddChild(this.itemTemplate);

            object item = itemsToShow[i];
            Text nameText = newItemPreview.GetComponentInChildren<Text>();
            Image iconImage = newItemPreview.GetComponent<Image>();

            if (item is LootedItem) {
                LootedItem lootedItem = item as LootedItem;

                // Looted items draw their own icon under the preview, so the template's Image is
                // switched off.
                lootedItem.GenerateIcon(newItemPreview.transform).ShowText(false);
                iconImage.enabled = false;
                nameText.text = lootedItem.GetNiceName();
            } else if (item is PurchasableItem) {
                PurchasableItem purchasableItem = item as PurchasableItem;

                // The lowercased type name and the id make the sprite key: a type named Hat with
                // id 3 gives "hat_3". Its uppercase form, "HAT_3", is the localization key.
                string spriteId =
                    $"{item.GetType().Name.ToLowerInvariant()}_{(item as PurchasableItem).id}";

                iconImage.sprite = Game.spriteMap.GetSprite(spriteId);
                iconImage.SetNativeSize();
                nameText.text = Localization.GetString(spriteId.ToUpper());
            } else if (item is PurchaseCost) {
                PurchaseCost cost = item as PurchaseCost;

                // Same scheme, but with the currency type name instead of an id.
                string spriteId =
                    $"{item.GetType().Name.ToLowerInvariant()}_{(item as PurchaseCost).currencyType.ToString().ToLowerInvariant()}";

                iconImage.sprite = Game.spriteMap.GetSprite(spriteId);
                iconImage.SetNativeSize();
                nameText.text = cost.GetCostText();
            }

            this.itemPreviews.Add(newItemPreview);
            // Each preview pops in at 0.5 + 0.25·i seconds. For three items that is 0.5, 0.75 and
            // 1.0.
            newItemPreview.transform.localScale = Vector3.zero;
            newItemPreview.transform.DOScale(1f, 0.25f).SetDelay(0.5f + (i * 0.25f)).SetEase(Ease.OutBack);
        }

        this.continueButton.transform.localScale = Vector3.zero;

        // The continue button follows at 0.5 + 0.25·count, so with three items it appears at 1.25
        // s, after the last item has started.
        this.continueButton.transform.DOScale(1f, 0.25f).SetDelay(0.5f + (itemsToShow.Count * 0.25f))
            .SetEase(Ease.OutBack);
    }

    private IEnumerator DoCrateAnimation(PurchasableItemCrate unlockingCrate, List<object> itemsToShow) {
        this.openCrateGroup.SetActive(true);
        this.viewItemsGroup.SetActive(false);

        GameObject crate =
            Object.Instantiate(AssetLoader.Load<GameObject>(string.Format("Miscellaneous/ItemCrates/Crate_{0}",
                unlockingCrate.displayPrefabId)));
        
        // Gives the crate crateParent's layer, so it renders on the same layer as its parent.
        crate.SetLayersRecursively(this.crateParent.gameObject.layer);
        crate.transform.SetParent(this.crateParent, false);

        Animator anim = crate.GetComponent<Animator>();
        this.tappedCrate = false;
        // The Animator stays off for 0.25 s before the crate can play.
        anim.enabled = false;
        yield return Yielders.Seconds(0.25f);
        
        anim.enabled = true;
        // The first tap starts the opening animation.
        while (!this.tappedCrate) {
            yield return null;
        }
        
        anim.SetTrigger("Open");

        // Cleared again so that a second tap during the opening counts as a request to skip.
        this.tappedCrate = false;
        while (!this.tappedCrate && !anim.GetCurrentAnimatorStateInfo(0).IsTag("complete")) {
            yield return null;
        }

        // A skip only doubles the playback speed. The loop below still waits for the state tagged
        // "complete".
        if (this.tappedCrate) {
            anim.speed = 2;
        }

        while (!anim.GetCurrentAnimatorStateInfo(0).IsTag("complete")) {
            yield return null;
        }

        // DisplayItems builds the previews before unlockingCrate.Clear runs.
        this.DisplayItems(itemsToShow);
        unlockingCrate.Clear();
        Object.Destroy(crate);
        this.openCrateGroup.SetActive(false);
    }

    /// <summary>
    /// Appends to the queue. If a crate or item view is already showing, the new items just wait.
    /// </summary>
    public void SetItems(List<object> unlockedItems) {
        this.items.AddRange(unlockedItems);

        if (!this.openCrateGroup.activeSelf && !this.viewItemsGroup.activeSelf)
            this.ShowUnlockedItems();
    }

    public void OnCrateTapped() {
        this.tappedCrate = true;
    }

    public void ShowUnlockedItems() {
        // An empty queue closes the dialog.
        if (this.items.Count == 0) {
            this.Close();
            return;
        }

        this.viewItemsGroup.gameObject.SetActive(true);

        // OrderByDescending is stable, so crates move to the front and the other items keep their
        // order.
        this.items = this.items.OrderByDescending(q => q is PurchasableItemCrate).ToList();

        if (this.items.Count > 0 && this.items[0] is PurchasableItemCrate) {
            PurchasableItemCrate crate = this.items[0] as PurchasableItemCrate;
            this.items.RemoveAt(0);
            this.StartCoroutine(this.DoCrateAnimation(crate, crate.populatedItems));
        } else {
            this.DisplayItems(this.items);
            this.items.Clear();
        }
    }
}
