/*
 * Lists every party aura from the data model in the shop menu, with a localized name and
 * description keyed by aura id and its coin and money costs. Selecting an entry makes that aura
 * the menu's selected item and enables purchase. Each enable also copies the random item timeout
 * from the data model.
 */
using TorlaNex.RocketBoy.Contracts;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartyAurasShopTab : ShopTab {
    private DateTime nextItemTimeout;

    private TimeSpan timeUntilNextItem
    {
        get
        {
            return Game.utcNow - nextItemTimeout;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        nextItemTimeout = Game.dataModel.nextRndItemTimeout;

        foreach (var item in Game.dataModel.partyAuras)
        {
            PartyAuraData aura = item.Value;
            string name = Localization.GetStringFormat("PARTYAURA_NAME_{0}", aura.id);
            string description = Localization.GetStringFormat("PARTYAURA_DESC_{0}", aura.id);

            // Appends the charge count on its own line, so an aura with 3 charges ends its
            // description with "Charges: 3".
            description = string.Format("{0}\nCharges: {1}", description, aura.charges);

            menuInstance.CreateItemListItem(aura, name, description, aura.GetCost(CurrencyType.Coins).ToString(), aura.GetCost(CurrencyType.Money).ToString(), (isSelected) =>
            {
                if (isSelected && menuInstance.selectedItem != aura)
                {
                    menuInstance.ResetSelectedItem();
                    menuInstance.SetPurchaseButtonEnabled(true);
                    menuInstance.selectedItem = aura;
                    menuInstance.purchaseButton.SetText(Localization.GENERIC_PURCHASE);
                }
            });
        }

        menuInstance.itemList.gameObject.SetActive(true);
    }
}
