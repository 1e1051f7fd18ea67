/*
 * Thin wrappers over StatFunctions that take the global data model, game metadata and player data
 * from Game. Callers therefore pass only the stat, unit data, level or unit.
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;

public static class GameStatFunctions
{
    /// <summary>
    /// The final value is the base stat for the level plus the player's bonuses, and levelBonus
    /// reaches only the bonus part. For example, a base of 100 with bonuses of 15 gives 115.
    /// </summary>
    public static int GetPlayerUnitFinalStatValue(UnitStatType stat, UnitData data, int level, PlayerUnitData pUnitData, int levelBonus = 0)
    { 
        return StatFunctions.GetUnitStatValue(stat, level, data, Game.dataModel.globals) + GetUnitStatBonuses(stat, pUnitData, levelBonus);
    }

    public static int GetUnitStatValue(UnitStatType stat, UnitData data, int level)
    { 
        return StatFunctions.GetUnitStatValue(stat, level, data, Game.dataModel.globals);
    }

    public static int GetUnitInherentDamage(GameUnit unit)
    {
        return GetUnitInherentDamage(unit.level, unit.data);
    }

    public static int GetUnitInherentDamage(int unitLevel, UnitData unitData)
    {
        return StatFunctions.GetUnitInherentDamage(unitLevel, Game.dataModel.gameMetaData, unitData);
    }

    public static int GetUnitStatBonuses(UnitStatType stat, PlayerUnitData pUnitData, int levelBonus = 0)
    {
        return StatFunctions.GetUnitStatBonuses(stat, Game.dataModel.gameMetaData, pUnitData, Game.playerData, levelBonus);
    }
}
