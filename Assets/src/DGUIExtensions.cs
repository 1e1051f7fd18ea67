using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How game data shows in the UI: icons (sprites of Game.spriteMap, named
/// "{type}_{id}" in lower case as the menus name them), cost, item and class texts, and small
/// text and tween helpers.
/// </summary>
public static class DGUIExtensions
{
    static readonly Color[] rarityColors =
    {
        new Color(0.85f, 0.85f, 0.85f),
        new Color(0.3f, 0.85f, 0.3f),
        new Color(0.25f, 0.55f, 1f),
        new Color(0.65f, 0.3f, 0.9f),
        new Color(1f, 0.6f, 0.1f)
    };

    #region Icons

    static Sprite Icon(string name)
    {
        return Game.spriteMap.GetSprite(name);
    }

    public static Sprite GetUIIcon(this PurchasableItem item)
    {
        return Icon(string.Format("{0}_{1}", item.GetType().Name.ToLowerInvariant(), item.id));
    }

    public static Sprite GetUIIcon(this DailyReward reward)
    {
        return Icon(string.Format("dailyreward_{0}", reward.id));
    }

    /// <summary>
    /// fromAbility shows the icon of the item's ability instead of the item's own.
    /// </summary>
    public static Sprite GetUIIcon(this LootedItem item, bool fromAbility = false)
    {
        if (fromAbility)
        {
            return Icon(string.Format("datadrivenability_{0}", item.abilityId));
        }
        return Icon(ItemIconName(item.iconId, item.rarity));
    }

    /// <summary>
    /// hud picks the variant drawn on the HUD buttons.
    /// </summary>
    public static Sprite GetUIIcon(this DataDrivenAbility ability, bool hud = false)
    {
        return Icon(string.Format(hud ? "datadrivenability_{0}_hud" : "datadrivenability_{0}", ability.id));
    }

    public static Sprite GetUIIcon(this GameUnitDataDrivenAbility ability, bool hud = false)
    {
        return ability.abilityData.GetUIIcon(hud);
    }

    public static string ItemIconName(int iconId, ItemRarity rarity)
    {
        return string.Format("looteditem_{0}_{1}", iconId, (int)rarity);
    }

    public static Sprite GetSlotIcon(this EquipmentSlotType slot)
    {
        return Icon("equipmentslottype_" + slot.ToString().ToLowerInvariant());
    }

    public static string CharacterIconName(this int unitId, bool dead = false)
    {
        return string.Format(dead ? "unitdata_{0}_dead" : "unitdata_{0}", unitId);
    }

    public static Sprite GetCharacterSprite(this int unitId)
    {
        return Icon(unitId.CharacterIconName());
    }

    /// <summary>
    /// The pack picture of a store product, named after the last part of its product id.
    /// </summary>
    public static Sprite GetIAPIcon(this string productId)
    {
        return Icon("iap_" + productId.Substring(productId.LastIndexOf('.') + 1).ToLowerInvariant());
    }

    /// <summary>
    /// Instantiates the item icon template under parent and fills it with the item.
    /// </summary>
    public static LootedItemIcon GenerateIcon(this LootedItem item, Transform parent)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Templates/LootedItemIcon"));
        go.transform.SetParent(parent, false);
        go.SetActive(true);
        return go.GetComponent<LootedItemIcon>().SetItem(item);
    }

    #endregion

    #region Costs

    static string CurrencySymbol(CurrencyType type)
    {
        if (type == CurrencyType.SoftCurrency)
        {
            return Localization.CURRENCY_SOFT_SYMBOL;
        }
        if (type == CurrencyType.HardCurrency)
        {
            return Localization.CURRENCY_HARD_SYMBOL;
        }
        if (type == CurrencyType.PREMIUM_SOFT)
        {
            return Localization.CURRENCY_PREMIUMSOFT_SYMBOL;
        }
        return type + " ";
    }

    static string Apply(string text, LocalizedText.TextOperation operation)
    {
        switch (operation)
        {
            case LocalizedText.TextOperation.ToUpper:
                return text.ToUpperInvariant();
            case LocalizedText.TextOperation.ToLower:
                return text.ToLowerInvariant();
        }
        return text;
    }

    /// <summary>
    /// The store product id of the cost's currency, empty when it has none.
    /// </summary>
    public static string GetCurrencyID(this PurchaseCost cost)
    {
        return Game.GetCurrencySku(cost.currencyType);
    }

    /// <summary>
    /// The currency symbol followed by the amount, e.g. "$250"; an ad video asks to watch one.
    /// </summary>
    public static string GetCostText(this PurchaseCost cost, LocalizedText.TextOperation operation = LocalizedText.TextOperation.None)
    {
        return Apply(cost.currencyType == CurrencyType.AD_VIDEO ? Localization.CURRENCY_WATCH_AD_VIDEO : CurrencySymbol(cost.currencyType) + cost.amount, operation);
    }

    /// <summary>
    /// All costs together, joined by " + ".
    /// </summary>
    public static string GetCostText(this List<PurchaseCost> costs, LocalizedText.TextOperation operation = LocalizedText.TextOperation.None)
    {
        return JoinCosts(costs, " + ", operation);
    }

    /// <summary>
    /// The item's costs: joined by " + " when all are required, else offered as " / "
    /// alternatives; an item without costs is free.
    /// </summary>
    public static string GetCostText(this PurchasableItem item, LocalizedText.TextOperation operation = LocalizedText.TextOperation.None)
    {
        if (item.costs == null || item.costs.Count == 0)
        {
            return Apply(Localization.GENERIC_FREE, operation);
        }
        return JoinCosts(item.costs, item.requiresAllCosts ? " + " : " / ", operation);
    }

    static string JoinCosts(List<PurchaseCost> costs, string separator, LocalizedText.TextOperation operation)
    {
        var builder = new StringBuilder();
        for (int i = 0; i < costs.Count; i++)
        {
            if (i > 0)
            {
                builder.Append(separator);
            }
            builder.Append(costs[i].GetCostText(operation));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Whether the player holds enough currency: for every cost when all are required, else for
    /// at least one of them. An item without costs is always affordable.
    /// </summary>
    public static bool CanAfford(this PurchasableItem item)
    {
        if (item.costs == null || item.costs.Count == 0)
        {
            return true;
        }
        for (int i = 0; i < item.costs.Count; i++)
        {
            bool affordable = Game.playerData.GetCurrency(item.costs[i].currencyType) >= item.costs[i].amount;
            if (affordable != item.requiresAllCosts)
            {
                return affordable;
            }
        }
        return item.requiresAllCosts;
    }

    public static int GetSellPrice(this LootedItem item)
    {
        return StatFunctions.GetSellPrice(item, Game.dataModel.globals);
    }

    public static int GetBuyPrice(this LootedItem item)
    {
        return StatFunctions.GetBuyPrice(item, Game.dataModel.globals);
    }

    public static int GetBuyPriceGSM(this LootedItem item)
    {
        return StatFunctions.GetBuyPriceGSM(item, Game.dataModel.globals);
    }

    #endregion

    #region Items and classes

    public static Color GetRarityColor(this ItemRarity rarity)
    {
        return rarityColors[Mathf.Clamp((int)rarity, 0, rarityColors.Length - 1)];
    }

    public static string GetRarityText(this ItemRarity rarity, bool upperCase = false)
    {
        var text = Localization.GetStringFormat("ITEMRARITY_TIER{0}", (int)rarity);
        return upperCase ? text.ToUpperInvariant() : text;
    }

    /// <summary>
    /// The name of the item's ability, optionally with its rarity in front, its level behind,
    /// and coloured by rarity.
    /// </summary>
    public static string GetNiceName(this LootedItem item, bool withRarity = false, bool withLevel = false, bool colored = false)
    {
        var name = Localization.GetStringFormat("ABILITY_NAME_{0}", item.abilityId);
        if (withRarity)
        {
            name = item.rarity.GetRarityText() + " " + name;
        }
        if (withLevel)
        {
            name = string.Format("{0} {1}{2}", name, Localization.GENERIC_LEVEL_SHORT, item.level);
        }
        return colored ? name.UIColorString(item.rarity.GetRarityColor()) : name;
    }

    public static string GetDescription(this LootedItem item)
    {
        return Localization.GetStringFormat("ABILITY_DESC_{0}", item.abilityId);
    }

    /// <summary>
    /// One line per stat: its short name and signed value.
    /// </summary>
    public static string GetStats(this LootedItem item)
    {
        var builder = new StringBuilder();
        for (int i = 0; i < item.stats.Count; i++)
        {
            if (i > 0)
            {
                builder.AppendLine();
            }
            builder.AppendFormat("{0} {1:+0.##;-0.##;0}", Localization.GetStringFormat("UNITSTATTYPE_SHORT_{0}", (int)item.stats[i].stat), item.stats[i].value);
        }
        return builder.ToString();
    }

    static IEnumerable<UnitClassType> Classes(UnitClassType classes)
    {
        var seen = new HashSet<long>();
        foreach (UnitClassType value in Enum.GetValues(typeof(UnitClassType)))
        {
            long bits = Convert.ToInt64(value);
            if (bits != 0 && (bits & (bits - 1)) == 0 && (Convert.ToInt64(classes) & bits) != 0 && seen.Add(bits))
            {
                yield return value;
            }
        }
    }

    /// <summary>
    /// The localized names of the classes set in classes, joined by separator.
    /// </summary>
    public static string GetClassNames(this UnitClassType classes, char separator, bool upperCase = false)
    {
        var names = new List<string>();
        foreach (var c in Classes(classes))
        {
            names.Add(Localization.GetStringFormat("UNITCLASSTYPE_{0}", Convert.ToInt64(c)));
        }
        var text = string.Join(separator.ToString(), names.ToArray());
        return upperCase ? text.ToUpperInvariant() : text;
    }

    /// <summary>
    /// The icon-font glyphs of the class combination.
    /// </summary>
    public static string GetClassIcon(this UnitClassType classes)
    {
        return Localization.GetStringFormat("UNITCLASSTYPE_ICON_{0}", Convert.ToInt64(classes));
    }

    public static Color GetClassColor(this UnitClassType classes)
    {
        if ((classes & UnitClassType.DPS) != 0)
        {
            return new Color(0.9f, 0.3f, 0.25f);
        }
        if ((classes & UnitClassType.TANK) != 0)
        {
            return new Color(0.25f, 0.5f, 0.95f);
        }
        if ((classes & UnitClassType.SUPPORT) != 0)
        {
            return new Color(0.3f, 0.85f, 0.35f);
        }
        return Color.white;
    }

    /// <summary>
    /// The height of the unit's navigation agent.
    /// </summary>
    public static float GetUnitHeight(this UnitData unit)
    {
        return AssetLoader.LoadUnitPrefab(unit.id).GetComponent<AstarAgent>().height;
    }

    public static bool HasAllFlags(this UnitClassType value, UnitClassType flags)
    {
        return (value & flags) == flags;
    }

    #endregion

    #region Text

    public static string UIColorString(this string text, string color)
    {
        return string.Format("<color={0}>{1}</color>", color, text);
    }

    public static string UIColorString(this string text, Color color)
    {
        return text.UIColorString("#" + ColorToHex(color));
    }

    public static string Colorize(this string text, Color color)
    {
        return text.UIColorString(color);
    }

    static string ColorToHex(Color c)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
    }

    static int ToByte(float channel)
    {
        return Mathf.Clamp(Mathf.RoundToInt(channel * 255f), 0, 255);
    }

    public static string GetString(this string key)
    {
        return Localization.GetString(key);
    }

    public static string GetString(this Localization.Keys key)
    {
        return Localization.GetString(key);
    }

    public static T Load<T>(this string assetPath) where T : UnityEngine.Object
    {
        return AssetLoader.Load<T>(assetPath);
    }

    public static void SetText(this Button button, string text)
    {
        button.GetComponentInChildren<Text>(true).text = text;
    }

    /// <summary>
    /// Types the text in over duration seconds.
    /// </summary>
    public static void SetTextAnimated(this Text label, string text, float duration)
    {
        label.text = string.Empty;
        label.DOText(text, duration);
    }

    /// <summary>
    /// From full size and opacity, grows to endScale while fading out over duration.
    /// </summary>
    public static Tweener GrowAndFade(this Graphic graphic, float endScale, float duration)
    {
        graphic.transform.localScale = Vector3.one;
        graphic.color = graphic.color.New(a: 1f);
        graphic.DOFade(0f, duration);
        return graphic.transform.DOScale(endScale, duration);
    }

    #endregion
}
