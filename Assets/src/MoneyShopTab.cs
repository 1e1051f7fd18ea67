/*
 * Lists the store's currency packs in the shop menu and relabels the hard cost header with the
 * local real currency name. Packs are filtered from the product list into a pooled list. Each pack
 * becomes an entry whose selection stores it as the menu's selectedProduct rather than
 * selectedItem.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public sealed class MoneyShopTab : ShopTab
{
    protected override void OnEnable()
    {
        base.OnEnable();

        menuInstance.SetItemListHeaderEnabled(true, false, true);
        menuInstance.itemList.Search<LocalizedText>("HardCostHeader").localizationKeyOverride = Localization.Keys.LOCAL_REAL_CURRENCY_SHORTNAME;

        PooledList<IAPProduct> products = PooledList<IAPProduct>.Get();
        for (int i = 0; i < IAP.productList.products.Count; i++)
        {
            if (IAP.productList.products[i].productType == IAPProduct.IAPProductType.CurrencyPack)
            {
                products.Add(IAP.productList.products[i]);
            }
        }

        foreach (IAPProduct pack in products)
        {
            // The first cost column is left empty, and the second shows the price text
            // GetItemPriceWithCurrency returns for the pack's product id.
            menuInstance.CreateItemListItem(new PurchasableItem { enabledInShop = true }, pack.name, pack.description, string.Empty, Game.Instance.GetItemPriceWithCurrency(pack.productId), (value) =>
            {
                if (value && menuInstance.selectedProduct != pack)
                {
                    menuInstance.ResetSelectedItem();
                    menuInstance.SetPurchaseButtonEnabled(true);
                    menuInstance.selectedProduct = pack;
                    menuInstance.purchaseButton.SetText(Localization.GENERIC_PURCHASE);
                }
            });
        }

        // Hides the item template object before the list is shown.
        menuInstance.itemTemplate.SetActive(false);
        menuInstance.itemList.gameObject.SetActive(true);
    }
}
