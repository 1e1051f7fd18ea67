/*
 * Fills the shop's item list with one entry per crate in the game's data model. Each entry shows a
 * localized name and description keyed by crate id, plus coin and money costs. Selecting an entry
 * makes that crate the menu's selected item, enables purchase and loads a preview prefab chosen by
 * its displayPrefabId.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine.Events;

public class CratesShopTab : ShopTab
{
    protected override void OnEnable()
    {
        base.OnEnable();

        // Clears entries left by the previously shown tab and keeps purchase disabled until an
        // entry is selected.
        menuInstance.DestroyGeneratedItems();
        menuInstance.SetPurchaseButtonEnabled(false);

        Dictionary<int, PurchasableItemCrate> allTypeItems = Game.dataModel.purchasableItemCrates;
        foreach (var pair in allTypeItems)
        {
            PurchasableItemCrate crate = pair.Value;
            menuInstance.CreateItemListItem(crate, Localization.GetStringFormat("PURCHASABLEITEMCRATE_{0}", crate.id),
                Localization.GetStringFormat("PURCHASABLEITEMCRATE_DESC_{0}", crate.id), crate.GetCost(CurrencyType.Coins).ToString(), crate.GetCost(CurrencyType.Money).ToString(), (value) =>
                {
                    // Acts only when the entry turns on and is not already selected, so selecting
                    // the same crate again does not reload its preview.
                    if (value && menuInstance.selectedItem != crate)
                    {
                        menuInstance.ResetSelectedItem();
                        menuInstance.SetPurchaseButtonEnabled(true);
                        menuInstance.selectedItem = crate;
                        menuInstance.purchaseButton.SetText(Localization.GENERIC_PURCHASE);

                        menuInstance.SetPreviewItem(AssetLoader.Load<GameObject>(string.Format("Miscellaneous/ItemCrates/Crate_{0}", crate.displayPrefabId)));
                        {
                            Transform rearGlow = menuInstance.previewItem.Search<Transform>("Rear Glow");

                            if (rearGlow)
                            {
                                // The glow moves under cameraParent, keeping its local values, and
                                // is then placed 50 units along that parent's forward axis.
                                rearGlow.SetParent(cameraParent, false);
                                rearGlow.transform.localScale = Vector3.one;
                                rearGlow.transform.localPosition = Vector3.forward * 50.0f;
                            }
                        }

                        menuInstance.previewItem.transform.localEulerAngles = Vector3.up * 90.0f;

                        menuInstance.ShowNPC(false);
                    }
                });
        }

        menuInstance.itemList.gameObject.SetActive(true);
    }
}
