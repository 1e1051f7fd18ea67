/*
 * A confirmation popup for buying one item. Start builds one button per payment option. Pressing a
 * button broadcasts a purchase confirmation that carries the item and the chosen currency, and the
 * popup closes when that message reports success. Closing without a purchase broadcasts a cancel
 * that carries the item, and four game states force a close. item must be set before Start runs,
 * or no buttons are built.
 */
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using System;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;

#pragma warning disable 0649, 0169, 4014

public class Menu_ConfirmPurchaseModal : Menu
{
    #region Inspector Fields
    public GameObject   selectCostTemplate;
    #endregion

    #region Instance Fields
    [NonSerialized] public PurchasableItem item;

    private bool didPurchase;
    #endregion

    #region Instance Methods

    public override void ResetState()
    {
        base.ResetState();
        didPurchase = false;
    }

    protected override void Start()
    {
        base.Start();

        SetupItemInfo();
        Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged);
    }

    void SetupItemInfo()
    {
        if(item == null)
            return;

        // When every cost is required, the template itself becomes the only button, showing the
        // combined cost text, and it always pays in Coin.
        if(item.requiresAllCosts)
        {
            selectCostTemplate.Search<Text>("CostText").text = item.GetCostText();
            selectCostTemplate.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseWithCurrency(CurrencyType.Coin);
            });
        }
        else
        {
            foreach(var cost in item.costs)
            {
                var newCost = AddChild(selectCostTemplate);
                newCost.Search<Text>("CostText").text = cost.GetCostText();
                // Each lambda captures its own loop cost, so each button buys with that cost's
                // currency.
                newCost.GetComponent<Button>().onClick.AddListener(() =>
                {
                    PurchaseWithCurrency(cost.currencyType);
                });
            }

            selectCostTemplate.SetActive(false);
        }
    }

    public override void Close()
    {
        base.Close();

        if(!didPurchase)
        {
            Game.BroadcastMessage(GameEvent.CancelCurrencyModal).SetData(item);
        }
    }

    void OnGameStateChanged(GameMessage msg)
    {
        var gameState = msg.Get<GameState>();

        switch(gameState)
        {
            case GameState.GameLoaded:
            case GameState.PlayerStart:
            case GameState.PlayerEnd:
            case GameState.GameEnded:
                Close();
                break;
        }
    }

    void PurchaseWithCurrency(CurrencyType type)
    {
        // Set before broadcasting, so the Close triggered by OnSuccess skips the cancel message.
        didPurchase = true;
        Game.BroadcastMessage(GameEvent.PurchaseItemConfirmed)
            .SetData(item)
            .SetData(type)
            .OnSuccess(() => Close());
    }
    #endregion
}
