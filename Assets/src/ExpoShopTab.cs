/*
 * Shop tab that adds nothing to the ShopTab behaviour it inherits.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;

public class ExpoShopTab : ShopTab {
}
