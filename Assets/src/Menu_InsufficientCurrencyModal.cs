/*
 * Shop modal that lists every currency-pack product as a card cloned from a template. Tapping a
 * card, or its select button, starts a purchase of that card's product. The modal closes itself
 * when the game reports that a purchase has completed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Menu_InsufficientCurrencyModal : Menu
{
    public GameObject packTemplate;

    protected override void Awake()
    {
        base.Awake();
        
        GeneratePacks();

        Game.Subscribe(GameEvent.IAP_ItemPurchaseCompleted, msg =>
        {
            Close();
        }, this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private void GeneratePacks()
    {
        // Products are filtered in a first pass, and cards are built from the result in a second
        // pass.
        PooledList<IAPProduct> validProducts = new PooledList<IAPProduct>();
        
        for(int i = 0; i < IAP.productList.products.Count; i++)
        {
            if(IAP.productList.products[i].productType == IAPProduct.IAPProductType.CurrencyPack)
            {
                validProducts.Add(IAP.productList.products[i]);
            }
        }

        foreach(IAPProduct p in validProducts)
        {
            GameObject instance = AddChild(packTemplate);
            instance.Search<Image>("PackImage").sprite = p.productId.GetIAPIcon();
            instance.Search<Text>("PackName").text = p.name;
            instance.Search<Text>("PackDesc").text = p.description;
            // The button label shows the product's price together with its currency, as given by
            // the game.
            instance.Search<Text>("SelectButtonText").text = Game.Instance.GetItemPriceWithCurrency(p.productId);
            // In current C#, each foreach iteration has its own p, so each card's lambdas buy that
            // card's own product.
            instance.Search<Button>("SelectButton").onClick.AddListener(()=>
            {
                Game.PurchaseItem(p.productId);
            });
            
            instance.GetComponent<Button>().onClick.AddListener(()=>
            {
                Game.PurchaseItem(p.productId);
            });
        }
        
        // The template is hidden only after the cards are cloned, so the clones stay active and
        // the template does not show.
        packTemplate.SetActive(false);
    }
}
