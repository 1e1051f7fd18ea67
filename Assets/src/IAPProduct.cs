/*
 * Serializable product record whose name and description are not read from data; OnLanguageChanged
 * fills them from localization keys. Deserialized instances are subscribed by IAP.Initialize,
 * while the keyed constructor subscribes itself.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class IAPProduct {
    public enum IAPProductType {
        Currency,
        CurrencyPack
    }

    public IAPProduct() { }

    /// <summary>
    /// Sets the key, id and quantity and fills name at once; localizationDescKey stays unset here.
    /// </summary>
    public IAPProduct(Localization.Keys localizationKey, string id, double cost, int quantity) {
        this.localizationKey = localizationKey.ToString();
        this.productId = id;
        this.quantity = quantity;
        Localization.OnLanguageChanged += this.OnLanguageChanged;
        this.OnLanguageChanged();
    }

    public string localizationKey { get; set; }
    public string localizationDescKey { get; set; }
    public IAPProductType        productType { get; set; }
    public string productId { get; set; }
    public int quantity { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public string goodItemId { get; set; }
    public ProductType unityProductType { get; set; }

    /// <summary>
    /// Both strings are looked up again on every call, so they follow the language that is current.
    /// </summary>
    public void OnLanguageChanged() {
        this.name = Localization.GetString(this.localizationKey);
        this.description = Localization.GetString(this.localizationDescKey);
    }
}
