/*
 * Overlay for an in-app purchase in progress. It waits for the game's purchase-completed or
 * purchase-failed event. Either event hides the spinner, shows the result text, and turns the
 * button into an OK button. ShowButton returns the overlay so calls can be chained.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_IAPOverlay : Menu
{
    public Button button;
    public Text label;
    public Image spinner;
    
    protected override void Awake()
    {
        base.Awake();
        
        // Passing this as the owner ties both subscriptions to this overlay.
        Game.Subscribe(GameEvent.IAP_ItemPurchaseCompleted, OnIAPComplete, this);
        Game.Subscribe(GameEvent.IAP_ItemPurchaseFailed, OnIAP_ItemPurchaseError, this);
        
        button.SetText(Localization.GENERIC_CANCEL);
    }

    public Menu_IAPOverlay ShowButton(bool enabled)
    {
        button.gameObject.SetActive(enabled);
        return this;
    }
    
    private void OnIAP_ItemPurchaseError(GameMessage msg)
    {
        spinner.enabled = false;
        int errorCode = msg.Get<int>();
        
        // The error code picks the localization key, for example code 3 gives "IAP_ERROR_CODE_3".
        label.text = Localization.GetStringFormat("IAP_ERROR_CODE_{0}", errorCode);
        
        button.SetText(Localization.GENERIC_OK);

        button.gameObject.SetActive(true);
    }

    private void OnIAPComplete(GameMessage msg)
    {
        spinner.enabled = false;

        label.text = Localization.MENU_IAP_POPUP_PURCHASE_COMPLETE;
        button.SetText(Localization.GENERIC_OK);
        button.gameObject.SetActive(true);
    }

    private void OnIAPClose(GameMessage msg)
    {
        this.Close();
    }
}
