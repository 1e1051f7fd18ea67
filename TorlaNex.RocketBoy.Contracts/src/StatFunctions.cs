/*
 * Game stat calculations that combine GameDataGlobals and GameMetaData tables with the
 * StatFormulas scaling. They cover player level from experience, kill experience, item prices,
 * unit base stats, damage scaling, and bonuses from items, aura abilities and perks. Values come
 * from summing matching entries. Flat amounts add, and percentage amounts multiply only the flat
 * total of the same item, modifier or perk set.
 */
using TorlaNex.RocketBoy.Utilities;
using System;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

public static class StatFunctions
{
    /// <summary>
    /// Walks up from level 1 until a level's requirement exceeds experience, then returns the level
    /// before it, never less than 1. For example, experience at least the level 3 requirement but
    /// below level 4's returns 3.
    /// </summary>
    public static int GetLevelFromXP(int experience, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        int level = 1;
        while(true)
        {
            if (experience < GetXPForLevel(level, globals))
            {
                return Math.Max(level - 1, 1);
            }
            ++level;
        }
    }

    /// <summary>
    /// Difference of the two cumulative requirements, so it is negative when endLevel is below
    /// startLevel.
    /// </summary>
    public static int GetXPToReachLevel(int startLevel, int endLevel, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        int startXP = GetXPForLevel(startLevel, globals);
        return GetXPForLevel(endLevel, globals) - startXP;
    }

    public static int GetXPForLevel(int level, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        // ScaleXP recurses down to level 0, which returns the base. With base 100 and scalar 1.5,
        // level 1 needs ceil(1.5 * (1 + 100)) = 152 and level 2 needs ceil(1.5 * (2 + 152)) = 231.
        return StatFormulas.ScaleXP(globals.basePlayerXP, level, globals.xpScalar);
    }

    /// <summary>
    /// classType is treated as a set of flags: each enum value whose bits are all present adds its
    /// amount, so a combined class earns the sum of its parts.
    /// </summary>
    public static int GetXPForKill(TorlaNex.RocketBoy.Contracts.UnitClassType classType, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        int totalXP = 0;
        foreach (var type in EnumData<TorlaNex.RocketBoy.Contracts.UnitClassType>.values)
        {
            if ((classType & type) == type)
            {
                totalXP += globals.unitKillXPAmounts[type];
            }
        }

        return totalXP;
    }
    
    /// <summary>
    /// Product of four scaled factors: stat count, level, summed stat values and the rarity
    /// modifier. An item with no stats or level 0 sells for 0. Math.Round rounds halves to even, so
    /// 2.5 becomes 2.
    /// </summary>
    public static int GetSellPrice(TorlaNex.RocketBoy.Contracts.LootedItem item, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        float numStats = item.stats.Count * globals.itemSellPropertyScaler;
        float level = item.level * globals.itemSellLevelScaler;
        float statTotal = 0;
        for (int i = 0; i < item.stats.Count; ++i)
        {
            statTotal += item.stats[i].value;
        }

        statTotal *= globals.itemSellTotalPropScaler;

        float rarity = globals.itemSellRarityMod[item.rarity];

        return (int)Math.Round(numStats * statTotal * level * rarity);
    }
    
    /// <summary>
    /// Same shape as GetSellPrice, using the buy-side scalers and rarity table.
    /// </summary>
    public static int GetBuyPrice(TorlaNex.RocketBoy.Contracts.LootedItem item, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        float numStats = item.stats.Count * globals.itemBuyPropertyScaler;
        float level = item.level * globals.itemBuyLevelScaler;
        float statTotal = 0;
        for (int i = 0; i < item.stats.Count; ++i)
        {
            statTotal += item.stats[i].value;
        }

        statTotal *= globals.itemBuyTotalPropScaler;

        float rarity = globals.itemBuyRarityMod[item.rarity];

        return (int)Math.Round(numStats * statTotal * level * rarity);
    }

    public static int GetBuyPriceGSM(TorlaNex.RocketBoy.Contracts.LootedItem item, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        // Scales the already rounded credit price and then rounds up. For example, a buy price of
        // 10 with scalar 0.25 gives ceil(2.5) = 3.
        return (int)Math.Ceiling(GetBuyPrice(item, globals) * globals.credsToGSMScalar);
    }
    
    /// <summary>
    /// Sums every baseStats entry whose key matches, so repeated keys add up. Only health is scaled
    /// by level, using the affiliation's health scalar and multiplier. Speed adds the global base
    /// move speed truncated to an int. Any other stat is returned unscaled and rounded up.
    /// </summary>
    public static int GetUnitStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType stat, int unitLevel, TorlaNex.RocketBoy.Contracts.UnitData unitData, TorlaNex.RocketBoy.Contracts.GameDataGlobals globals)
    {
        float statValue = 0f;
        for (int i = 0; i < unitData.baseStats.Count; ++i)
        {
            if(unitData.baseStats[i].Key == stat)
            {
                statValue += unitData.baseStats[i].Value;
            }
        }

        switch (stat)
        {
            case TorlaNex.RocketBoy.Contracts.UnitStatType.STAT_BASE_HEALTH:
                float scalar = globals.unitAffiliationHealthScalar[unitData.affiliation];
                float multiplier = globals.unitAffiliationHealthMultiplier[unitData.affiliation];
                // statValue is truncated to int before scaling, so a fractional base health loses
                // its fraction.
                return StatFormulas.ScaleHealth((int)statValue, unitLevel, scalar, multiplier);
            case TorlaNex.RocketBoy.Contracts.UnitStatType.STAT_SPEED:
                statValue += (int)globals.globalBaseMoveSpeed;
                break;
            default:
                break;
        }

        return (int)Math.Ceiling(statValue);
    }

    /// <summary>
    /// Adds the normal damage of abilities flagged as weapons but not swappable. It then truncates
    /// the sum and scales it by level with the affiliation's damage scalar.
    /// </summary>
    public static int GetUnitInherentDamage(int unitLevel, TorlaNex.RocketBoy.Contracts.GameMetaData metaData, TorlaNex.RocketBoy.Contracts.UnitData unitData)
    {
        float value = 0;
        for (int i = 0; i < unitData.abilities.Count; ++i)
        {
            var ability = metaData.abilityData[unitData.abilities[i]];

            var isWeapon = (ability.behaviors & DataDrivenAbilityBehavior.BEHAVIOR_WEAPON) == DataDrivenAbilityBehavior.BEHAVIOR_WEAPON;
            var isSwappable = (ability.behaviors & DataDrivenAbilityBehavior.BEHAVIOR_SWAPPABLE) == DataDrivenAbilityBehavior.BEHAVIOR_SWAPPABLE;
            
            if(isWeapon && !isSwappable)
            {
                value += GetAbilityStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType.STAT_DAMAGE_NORMAL, ability);
            }
        }

        var scalar = metaData.globals.unitAffiliationDamageScalar[unitData.affiliation];
        value = StatFormulas.ScaleDamage((int)value, unitLevel, scalar);
        return (int)value;
    }

    /// <summary>
    /// Adds the stat from each equipped item found in the player's inventory, skipping guids not
    /// found there and items in the PartyAura slot. It then adds the stat from each of the unit's
    /// abilities that has the aura behavior bit, and rounds the total up.
    /// </summary>
    public static int GetUnitStatBonuses(TorlaNex.RocketBoy.Contracts.UnitStatType stat, TorlaNex.RocketBoy.Contracts.GameMetaData metaData, TorlaNex.RocketBoy.Contracts.PlayerUnitData pUnitData, TorlaNex.RocketBoy.Contracts.PlayerData pData, int levelBonus = 0)
    {
        float statValue = 0f;

        for (int itemIndex = 0; itemIndex < pUnitData.items.Count; ++itemIndex)
        {
            var itemGuid = pUnitData.items[itemIndex];
            TorlaNex.RocketBoy.Contracts.LootedItem item = null;
            if (pData.inventory.TryGetValue(itemGuid, out item))
            {
                if(item.slotType != TorlaNex.RocketBoy.Contracts.EquipmentSlotType.PartyAura)
                {
                    statValue += GetItemStatValue(stat, item);
                }
            }
        }

        var unitData = metaData.units[pUnitData.unitId];
        var abilities = unitData.abilities;
        for (int i = 0; i < abilities.Count; ++i)
        {
            var abilityData = metaData.abilityData[abilities[i]];
            if((abilityData.behaviors & DataDrivenAbilityBehavior.BEHAVIOR_AURA) != 0)
            {
                var value = GetAbilityStatValue(stat, abilityData);
                statValue += value;
            }
        }

        return (int)Math.Ceiling(statValue);
    }

    /// <summary>
    /// Same level scaling as GetUnitInherentDamage, applied to a given value that is truncated to
    /// int first.
    /// </summary>
    public static int GetScaledDamage(float value, int unitLevel, TorlaNex.RocketBoy.Contracts.GameMetaData metaData, TorlaNex.RocketBoy.Contracts.UnitData unitData)
    {
        var scalar = metaData.globals.unitAffiliationDamageScalar[unitData.affiliation];
        value = StatFormulas.ScaleDamage((int)value, unitLevel, scalar);
        return (int)value;
    }

    /// <summary>
    /// Takes the first SYNERGY_MULTIPLIER special data value (1 if there is none) and flips its
    /// sign for negative input. When metadata holds a unit with id 41, only the sign of value
    /// matters: the result is that unit's level-scaled base health times the multiplier, truncated
    /// toward zero. Otherwise value is scaled as ordinary damage for unitData.
    /// </summary>
    public static int GetScaledSynergyDamage(float value, int unitLevel, TorlaNex.RocketBoy.Contracts.GameMetaData metaData, TorlaNex.RocketBoy.Contracts.UnitData unitData, TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility abilityData)
    {
        float synergyMultiplier = 1f;

        for (int i = 0; i < abilityData.specialData.Count; ++i)
        {
            if (abilityData.specialData[i].type == TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilitySpecialDataType.SYNERGY_MULTIPLIER)
            {
                synergyMultiplier = abilityData.specialData[i].value;
                break;
            }
        }

        if(value < 0)
        {
            synergyMultiplier = -synergyMultiplier;
        }

        TorlaNex.RocketBoy.Contracts.UnitData synergyUnit = null;
        if (metaData.units.TryGetValue(41, out synergyUnit))
        {
            return (int)(GetUnitStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType.STAT_BASE_HEALTH, unitLevel, synergyUnit, metaData.globals) * synergyMultiplier);
        }

        return GetScaledDamage(value, unitLevel, metaData, unitData);
    }

    public static int GetScaledItemAbilityDamage(float value, TorlaNex.RocketBoy.Contracts.LootedItem item, TorlaNex.RocketBoy.Contracts.GameMetaData metaData)
    {
        return StatFormulas.ScaleItemAbilityDamage(value, item.level, metaData.globals.itemDmgScalar);
    }

    /// <summary>
    /// Flat amounts add, and percentage amounts add into one multiplier applied to the flat sum.
    /// For example, CONSTANT 10 and PERCENTAGE 0.2 give 10 + 10 * 0.2 = 12, while percentages alone
    /// give 0.
    /// </summary>
    public static float GetItemStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType stat, TorlaNex.RocketBoy.Contracts.LootedItem item)
    {
        float flatAmount = 0f;
        float multiplierAmount = 0f;

        for (int i = 0; i < item.stats.Count; ++i)
        {
            var itemStat = item.stats[i];
            if(itemStat.stat == stat)
            {
                switch (itemStat.applyType)
                {
                    case TorlaNex.RocketBoy.Contracts.StatApplyType.CONSTANT:
                        flatAmount += itemStat.value;
                        break;
                    case TorlaNex.RocketBoy.Contracts.StatApplyType.PERCENTAGE:
                        multiplierAmount += itemStat.value;
                        break;
                    default:
                        break;
                }
            }
        }

        return flatAmount + flatAmount * multiplierAmount;
    }

    /// <summary>
    /// Each modifier is evaluated separately, so a percentage in one modifier never scales a flat
    /// amount in another.
    /// </summary>
    public static float GetAbilityStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType stat, TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbility ability)
    {
        float value = 0f;
        for (int i = 0; i < ability.modifiers.Count; ++i)
        {
            value += GetAbilityModifierStatValue(stat, ability.modifiers[i]);
        }

        return value;
    }

    public static float GetAbilityModifierStatValue(TorlaNex.RocketBoy.Contracts.UnitStatType stat, TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityModifier mod)
    {
        float flatAmount = 0f;
        float multiplierAmount = 0f;

        for (int i = 0; i < mod.properties.Count; ++i)
        {
            var prop = mod.properties[i];
            if (prop.type == stat)
            {
                switch (prop.applyType)
                {
                    case TorlaNex.RocketBoy.Contracts.StatApplyType.CONSTANT:
                        flatAmount += prop.value;
                        break;
                    case TorlaNex.RocketBoy.Contracts.StatApplyType.PERCENTAGE:
                        multiplierAmount += prop.value;
                        break;
                    default:
                        break;
                }
            }
        }

        return flatAmount + flatAmount * multiplierAmount;
    }

    /// <summary>
    /// A null perks map leaves input unchanged. Each slot in the map is matched against ability
    /// perks of the given type in that slot. A matching perk's value is multiplied by the int
    /// stored for that slot before it is added.
    /// </summary>
    public static float GetPerkValue(float input, TorlaNex.RocketBoy.Contracts.AbilityPerkType type, List<TorlaNex.RocketBoy.Contracts.AbilitySystem.DataDrivenAbilityPerk> abilityPerks, Dictionary<TorlaNex.RocketBoy.Contracts.AbilityPerkSlot, int> perks)
    {
        if (perks == null) { return input; }

        float value = input;
        float flatAmount = 0f;
        float multiplierAmount = 0f;
        foreach(var perk in perks)
        {
            for (int i = 0; i < abilityPerks.Count; ++i)
            {
                var abilityPerk = abilityPerks[i];
                if (perk.Key == abilityPerk.slot && abilityPerk.type == type)
                {
                    switch (abilityPerk.applyType)
                    {
                        case TorlaNex.RocketBoy.Contracts.StatApplyType.CONSTANT:
                            flatAmount += abilityPerk.value * perk.Value;
                            break;
                        case TorlaNex.RocketBoy.Contracts.StatApplyType.PERCENTAGE:
                            multiplierAmount += abilityPerk.value * perk.Value;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        // Unlike the item and modifier sums, the percentage here also scales the input. For
        // example, input 10, flat 6 and percentage 0.1 give 16 + 1.6 = 17.6.
        return value + flatAmount + (value + flatAmount) * multiplierAmount;
    }
}
