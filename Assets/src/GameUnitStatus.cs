/*
 * Holds the lifecycle flags and debug name, plus GetUnitsById, which scans the allUnits snapshot
 * and returns every unit with a given dataID in a new pooled list.
 */
using DG.Tweening;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;

using ProtoBuf;

using UnityEngine;

public partial class GameUnit
{
    public string debugName { get; protected set; }

    public bool isInitialized { get; protected set; }
    public bool isCached { get; protected set; }
    public bool isVisible { get; protected set; }

    public static PooledList<GameUnit> GetUnitsById(int id)
    {
        var result = PooledList<GameUnit>.Get();
        for (int i = 0; i < allUnits.Length; ++i)
        {
            if (allUnits[i].dataID == id)
            {
                result.Add(allUnits[i]);
            }
        }
        return result;
    }
}
