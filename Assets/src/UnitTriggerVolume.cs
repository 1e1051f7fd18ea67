/*
 * Narrows the base trigger volume to one kind of unit: a collider passes only if it carries a
 * GameUnit whose dataID equals triggerUnitId, and it then still faces every base check.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnitTriggerVolume : TriggerVolume {
    [UnitData] public int triggerUnitId;

    protected override bool ProcessEvent(UnityEvent ev1, TriggerColliderEvent ev2,
                                               Collider other, int limit, ref int count, int minimum = 0) {
        var unit = other.GetComponent<GameUnit>();
        if (unit == null || unit.dataID != triggerUnitId) {
            return false;
        }

        return base.ProcessEvent(ev1, ev2, other, limit, ref count, minimum);
    }
}
