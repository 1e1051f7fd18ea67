/*
 * Loads the product catalogue from the JSON text asset "IAPProducts" in Resources and indexes the
 * products by productId. It also subscribes each product to language changes, so its name and
 * description follow the current language. GetProduct initializes on first use and returns null
 * for unknown ids.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public static class IAP {
	public const string SOFT_CURRENCY_ID = "com.torlanex.dashgalactic.softcurrency";
	public const string PREMIUM_SOFT_CURRENCY_ID = "com.torlanex.dashgalactic.premiumsoftcurrency";
	public const string HARD_CURRENCY_ID = "com.torlanex.dashgalactic.hardcurrency";

    static Dictionary<string, IAPProduct> products;
    public static IAPProductList productList = null;
    static bool initialized = false;

    public static void Initialize() {
        // Calling Initialize again reloads the list and subscribes the new product instances as
        // well.
        productList = JsonConvert.DeserializeObject<IAPProductList>(Resources.Load<TextAsset>("IAPProducts").text);
        products = new Dictionary<string, IAPProduct>();

        // A duplicate productId makes Dictionary.Add throw, leaving initialized false.
        foreach (var product in productList.products) {
            Localization.OnLanguageChanged += product.OnLanguageChanged;
            product.OnLanguageChanged();
            products.Add(product.productId, product);
        }

        initialized = true;
    }

    public static IAPProduct GetProduct(string productId) {
        if (!initialized) {
            Initialize();
        }

        if (products.ContainsKey(productId)) {
            return products[productId];
        }
        return null;
    }
}
