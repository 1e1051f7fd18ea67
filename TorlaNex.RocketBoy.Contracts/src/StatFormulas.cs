/*
 * Pure scaling formulas for health, damage, experience and item prices, each rounding up with
 * Math.Ceiling and converting to int.
 */
using System;
using TorlaNex.RocketBoy.Contracts;

public static class StatFormulas
{
    public static int ScaleHealth(float baseHealth, float level, float scalar, float multiplier)
    {
        // Linear term plus a quadratic term weighted by multiplier and scalar. For example, base
        // 100, level 2, scalar 0.5 and multiplier 1 give 200 + 400 * 0.5 = 400.
        return (int)Math.Ceiling(baseHealth * level + (baseHealth * (level * level * multiplier)) * scalar);
    }

    public static int ScaleDamage(float baseDamage, float level, float scalar)
    {
        int scale = baseDamage < 0 ? -1 : 1;
        // Scales the magnitude and then reapplies the sign, so rounding goes away from zero. For
        // example, base -10, level 3 and scalar 1.5 give -45.
        return (int)Math.Ceiling(Math.Abs(level * (baseDamage * scalar))) * scale;
    }

    public static int ScaleXP(float baseXP, float level, float scalar)
    {
        if(level <= 0)
        {
            return (int)baseXP;
        }
        
        return (int)Math.Ceiling(scalar * (level + ScaleXP(baseXP, level - 1, scalar)));
    }

    public static int ScaleItemAbilityDamage(float baseDmg, float level, float scalar)
    {
        return (int)Math.Ceiling(baseDmg * level * scalar);
    }

    public static int CalcSellItem(float level, float rarityMod, float properties, float scalar)
    {
        return (int)Math.Ceiling(level * rarityMod * properties * scalar);
    }

    public static int CalcBuyItem(float level, float rarityMod, float properties, float scalar)
    {
        float baseProduct = level * rarityMod * properties;
        return (int)Math.Ceiling(baseProduct * baseProduct * scalar);
    }
}
