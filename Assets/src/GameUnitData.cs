/*
 * Holds the unit's level, data lookup, abilities, equipment and stats. EnableData reads the level
 * and owner from the network view's instantiation data, then calls SetData. SetData rebuilds
 * statValues through RecalculateUnitStats, pulls equipped items and party auras for player units,
 * and adds abilities from the unit data and from items. Stat modifiers are added and removed
 * through the ApplyModifier, RemoveModifier and RemoveModifierByType RPCs, each of which rebuilds
 * statValues and raises OnStatValueChanged, and DisableData clears them all. GetStatValue and the
 * modifier sums clamp to the global caps, and the static level properties aggregate over room
 * players or playerUnits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

using UnityEngine;

public partial class GameUnit
{
    #region Level Properties

    /// <summary>
    /// Average Level property across room players, never below 1. An empty room divides by zero.
    /// </summary>
    public static int averageStartingLevel
    {
        get
        {
            var total = 0f;
            // Every player entry in the room is counted, bots included, since no IsBot filter is
            // applied here.
            foreach (var player in NetService.room.playerData)
            {
                total += player.Value.GetProperty<int>(PlayerProperty.Level);
            }
            // Integer truncation applies: levels 3 and 4 average to 3.
            return (int)Mathf.Max(1, total / NetService.room.playerData.Count);
        }
    }

    /// <summary>
    /// Reads the live level of each unit in playerUnits, so levels 2, 5 and 3 give 5; with no
    /// units, or all below 1, the result is 1.
    /// </summary>
    public static int highestPlayerLevel
    {
        get
        {
            var highest = 0;
            foreach (var unit in playerUnits)
            {
                if (unit.level > highest)
                {
                    highest = unit.level;
                }
            }
            return Mathf.Max(1, highest);
        }
    }

    public static int averagePlayerLevel
    {
        get
        {
            var total = 0f;
            foreach (var unit in playerUnits)
            {
                total += unit.level;
            }

            // With no player units, or all at level 0, the result is 1.
            if (total <= 0)
                return 1;

            // The float average is truncated by the cast, so levels 2 and 3 average 2.5 and give
            // 2.
            return (int)Mathf.Max(1, total / playerUnits.Count);
        }
    }
    #endregion

    #region Data Properties

    /// <summary>
    /// Looked up in the global data model on every access with nothing cached, so changing dataID
    /// changes what data returns straight away.
    /// </summary>
    public UnitData data { get { return Game.dataModel.units[dataID]; } }

    /// <summary>
    /// Returns null for npc units, for a unit with no owning player, for an owner without
    /// PlayerData, or for a unit type missing from that player's unit table.
    /// </summary>
    public PlayerUnitData playerUnitData
    {
        get
        {
            if (data.npc)
                return null;

            if (owningPlayer == null)
                return null;

            var playerData = owningPlayer.GetProperty<PlayerData>(PlayerProperty.PlayerData);
            if (playerData == null)
                return null;

            PlayerUnitData unitData = null;
            playerData.units.TryGetValue(data.id, out unitData);
            return unitData;
        }
    }

    public bool isBoss
    {
        get
        {
            var unitData = data;
            // True for either the Boss or the MiniBoss class flag.
            return (unitData.classType & UnitClassType.Boss) == UnitClassType.Boss
                || (unitData.classType & UnitClassType.MiniBoss) == UnitClassType.MiniBoss;
        }
    }

    /// <summary>
    /// Set by EnableData from instantiation data and clamped by SetLevel and SetData; maxHealth and
    /// the stat lookups scale by it.
    /// </summary>
    public int level { get; set; }
    #endregion

    #region Data

    /// <summary>
    /// Reads instantiation data: index 0 is the level, and index 2 is the owning player's Guid. An
    /// unknown owner falls back to the room host.
    /// </summary>
    protected virtual void EnableData()
    {
        // With ignoreData set, level, owner and data setup are skipped and the stat listener at
        // the end is never registered.
        if (ignoreData)
            return;

        if (mNetworkView.instantiationData != null && mNetworkView.instantiationData.Length > 0)
        {
            level = (int)mNetworkView.instantiationData[0];
            if (mNetworkView.instantiationData.Length > 2)
            {
                var ownerId = (Guid)mNetworkView.instantiationData[2];
                if (NetService.room.playerData.ContainsKey(ownerId))
                {
                    owningPlayer = NetService.room.playerData[ownerId];
                }
                else
                {
                    owningPlayer = NetService.room.playerData[NetService.room.GetProperty<Guid>(RoomProperty.HostPlayerId)];
                }
            }
        }
        else
        {
            GLog.LogWarning(GLogCategory.GAME, "GameUnit has no instantiation data. Was it spawned using the AssetLoader?");
        }

        // Without instantiation data, or with fewer than three entries, the owner comes from the
        // network view.
        if (owningPlayer == null)
        {
            owningPlayer = mNetworkView.owner;
        }

        // SetData clamps the level again and rebuilds stats and abilities with the level just
        // read.
        SetData(dataID, level);

        if (!Game.dataModel.units.ContainsKey(dataID))
        {
            GLog.LogWarning(GLogCategory.GAME, "Game.dataModel does not contain unit ID: " + dataID);
        }

        // Added on every EnableData call; ResetEvents in OnDisable removes all OnStatValueChanged
        // listeners, so each spawn starts with one.
        OnStatValueChanged.AddListener(OnStatsChanged);
    }

    protected virtual void DisableData()
    {
        // Clearing the list drops shields, auras and item modifiers, so the next SetData starts
        // from base values.
        modifiers.Clear();
    }

    /// <summary>
    /// Clamped to 1..maxLevel. Health is reset to the new maximum.
    /// </summary>
    [NetRPC]
    public virtual void SetLevel(int unitLevel)
    {
        unitLevel = Mathf.Clamp(unitLevel, 1, Game.dataModel.globals.maxLevel);
        level = unitLevel;
        health = maxHealth;
        // Rebuilds statValues for the new level, with the existing modifiers applied again on top.
        RecalculateUnitStats();
    }

    /// <summary>
    /// Clamps the level, recomputes stats, applies item and party stats for player units, then adds
    /// abilities.
    /// </summary>
    public virtual void SetData(int unitID, int unitLevel = 1)
    {
        unitLevel = Mathf.Clamp(unitLevel, 1, Game.dataModel.globals.maxLevel);
        dataID = unitID;
        level = unitLevel;
        RecalculateUnitStats();

        // Item and aura steps run only for player units and before abilities, so AddUnitAbilities
        // sees the refreshed equippedItems list.
        if (!data.npc)
        {
            ApplyItemStats();
            ApplyPartyAuras();
        }

        AddUnitAbilities();
    }

    public virtual void AddUnitAbilities()
    {
        // Data abilities are added first, then one per equipped item with a non-negative
        // abilityId; AddAbility returns the existing component for an id already present, so
        // repeated calls do not duplicate.
        for (int i = 0; i < data.abilities.Count; ++i)
        {
            AddAbility(data.abilities[i], null, false);
        }

        if (equippedItems != null)
        {
            for (int i = 0; i < equippedItems.Count; ++i)
            {
                if (equippedItems[i].abilityId < 0)
                    continue;

                AddAbility(equippedItems[i].abilityId, equippedItems[i], false);
            }
        }
    }

    /// <summary>
    /// Adds the ability, or returns the existing one with the same id. Instantiation data from
    /// index 3 on is a whitelist of ability ids. Ids outside it are removed and null is returned.
    /// </summary>
    public virtual GameUnitDataDrivenAbility AddAbility(int id, LootedItem item, bool secondary)
    {
        DataDrivenAbility abilityData = null;
        if (!Game.dataModel.abilities.TryGetValue(id, out abilityData))
        {
            GLog.LogWarningFormat(GLogCategory.GAME, "Ability doesn't exist in metadata {0}", id);
            return null;
        }

        // The whitelist applies only to abilities not granted by an item.
        if (item == null && mNetworkView.instantiationData != null && mNetworkView.instantiationData.Length > 3)
        {
            var allowedIds = PooledList<int>.Get();
            for (int i = 3; i < mNetworkView.instantiationData.Length; ++i)
            {
                allowedIds.Add((int)mNetworkView.instantiationData[i]);
            }

            if (allowedIds.Count > 0 && !allowedIds.Contains(id))
            {
                for (int i = 0; i < abilities.Count; ++i)
                {
                    if (abilities[i].abilityData.id == id)
                    {
                        // DestroyImmediate removes the component at once, so RecacheAbilities,
                        // which reads GetComponents, no longer sees it.
                        DestroyImmediate(abilities[i]);
                        RecacheAbilities();
                    }
                }
                allowedIds.ReturnToPool();
                return null;
            }
            allowedIds.ReturnToPool();
        }

        // The owner rolls the ActivationChance and broadcasts whether the ability is enabled. The
        // last matching special data entry wins.
        var abilityEnabled = true;
        if (isOwner)
        {
            for (int i = 0; i < abilityData.specialData.Count; ++i)
            {
                if (abilityData.specialData[i].type == DataDrivenAbilitySpecialDataType.ActivationChance)
                {
                    // Random.value lies in 0..1, so a chance of 0.25 enables the ability about one
                    // time in four and a chance of 1 always enables it.
                    abilityEnabled = abilityData.specialData[i].value >= UnityEngine.Random.value;
                }
            }
            // The broadcast is sent even when the ability already exists, so a repeat call rolls
            // again and overwrites the state of the existing component.
            RPC(NetRPCMethod.ForceSetAbilityEnabled_GameUnit, abilityData.id, abilityEnabled);
        }

        // An id already present returns its component before any synergy or slot handling runs
        // again.
        for (int i = 0; i < abilities.Count; ++i)
        {
            if (abilities[i].abilityData.id == id)
            {
                return abilities[i];
            }
        }

        // The component is added to this unit's object, and SetData receives the unitAction as the
        // slot index.
        var ability = mGameObject.AddComponent<GameUnitDataDrivenAbility>();
        ability.SetData(abilityData, (int)abilityData.unitAction, item);
        // The broadcast above ran before this ability existed, so it takes the rolled state here.
        ability.forceActiveState = abilityEnabled;
        RecacheAbilities();

        // Synergy abilities are added recursively as secondary abilities.
        for (int i = 0; i < abilityData.synergyAbilities.Count; ++i)
        {
            // Each synergy call goes through the same checks; because this ability's component
            // already exists, a chain that leads back to it returns that component instead of
            // recursing again.
            AddAbility(abilityData.synergyAbilities[i].synergyAbilityId, item, true);
        }

        // ALWAYS_SECONDARY forces secondary regardless of the argument.
        secondary = secondary || ability.HasBehavior(DataDrivenAbilityBehavior.ALWAYS_SECONDARY);
        var unslotted = ability.HasBehavior(DataDrivenAbilityBehavior.PASSIVE_STATUS) || ability.HasBehavior(DataDrivenAbilityBehavior.UNSLOTTED);
        // A primary slotted ability replaces any other primary ability in the same unitAction
        // slot.
        if (!secondary && !data.npc && !unslotted)
        {
            for (int i = 0; i < abilities.Count; ++i)
            {
                if (abilities[i] != ability && !abilities[i].isSecondaryAbility && abilities[i].assignedSlot == (int)abilityData.unitAction)
                {
                    DestroyImmediate(abilities[i]);
                    RecacheAbilities();
                }
            }
        }

        // The flag is set after the slot sweep, so the sweep skips the new ability through the
        // reference check rather than through this flag.
        ability.isSecondaryAbility = secondary;
        return ability;
    }

    public virtual void ApplyItemStats()
    {
        // Skipped with ignoreData or no owner, which leaves equippedItems as it was.
        if (ignoreData || owningPlayer == null)
            return;

        if (equippedItems != null)
        {
            // The list is cleared and refilled, so items unequipped since the last call drop out.
            equippedItems.Clear();
        }

        var playerData = owningPlayer.GetProperty<PlayerData>(PlayerProperty.PlayerData);
        // A unit type missing from the player's unit table leaves equippedItems empty, or null if
        // the list was never created.
        if (playerData.units.ContainsKey(dataID))
        {
            foreach (var itemId in playerData.units[dataID].items)
            {
                // Only items whose equippedUnit matches this dataID are kept, even when the unit's
                // item list names others.
                if (!HasItemEquipped(itemId))
                    continue;

                var item = playerData.inventory[itemId];
                if (equippedItems == null)
                {
                    equippedItems = new List<LootedItem>();
                }
                equippedItems.Add(item);
            }
        }
    }

    /// <summary>
    /// Owner only. Each human player's equipped backpack item is applied as a modifier keyed by the
    /// item id. The existing entry is removed first so repeated calls do not stack.
    /// </summary>
    public virtual void ApplyPartyAuras()
    {
        if (!isOwner)
            return;

        foreach (var player in NetService.room.playerData)
        {
            // Bot players contribute no aura.
            if (player.Value.GetProperty<bool>(PlayerProperty.IsBot))
                continue;

            var unitId = player.Value.GetProperty<int>(PlayerProperty.UnitId);
            var playerData = player.Value.GetProperty<PlayerData>(PlayerProperty.PlayerData);
            PlayerUnitData unitData = null;
            if (playerData.units.TryGetValue(unitId, out unitData))
            {
                // Takes the first inventory item that is both listed on the player's unit and in
                // the Backpack slot; items in other slots give no aura.
                var auraItem = playerData.inventory.Values
                                         .Where(q => unitData.items.Contains(q.id))
                                         .FirstOrDefault(q => q.slotType == EquipmentSlotType.Backpack);
                if (auraItem == null)
                    continue;

                // RemoveModifier takes one entry per call, and the item keeps one entry per stat.
                for (int i = 0; i < auraItem.stats.Count; ++i)
                {
                    RPC(NetRPCMethod.RemoveModifier_GameUnit, auraItem.id);
                }
                for (int i = 0; i < auraItem.stats.Count; ++i)
                {
                    var stat = auraItem.stats[i];
                    var modifier = new DataDrivenAbilityModifierProperty
                    {
                        applyType = stat.applyType,
                        type = stat.stat,
                        value = stat.value
                    };
                    // For example, a backpack with Speed +5 and a multiplicative Health 0.1 adds
                    // two entries, both keyed by the item id.
                    RPC(NetRPCMethod.ApplyModifier_GameUnit, auraItem.id, modifier);
                }
            }
        }
    }

    public virtual void ApplyBackpackStats()
    {
    }

    public virtual bool HasItemEquipped(Guid itemId)
    {
        if (!owningPlayer.Equals(Guid.Empty))
        {
            var playerData = owningPlayer.GetProperty<PlayerData>(PlayerProperty.PlayerData);
            if (playerData.inventory.ContainsKey(itemId))
            {
                // True only when the inventory entry's equippedUnit equals this unit's dataID; an
                // item not in the inventory gives false.
                return playerData.inventory[itemId].equippedUnit == dataID;
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds both lists from the components on this object. The order is not sorted by slot.
    /// </summary>
    public virtual void RecacheAbilities()
    {
        abilities.Clear();
        abilities.AddRange(GetComponents<GameUnitDataDrivenAbility>());
        controllableAbilities.Clear();
        // controllableAbilities starts as a copy of abilities, and UpdateInteractionAbility reads
        // it for slot lookup.
        controllableAbilities.AddRange(abilities);
    }

    public virtual bool HasFlag(UnitFlags flag)
    {
        // Every bit of flag must be set, so a combined flag is true only when all its bits are
        // present.
        return (data.unitFlags & flag) == flag;
    }
    #endregion

    #region Stats

    /// <summary>
    /// Rebuilds stats from scratch: unit base values by level, test-mission bonuses, then modifiers
    /// in list order. For example, base 100 Speed, then +10 additive, then 0.5 multiplicative gives
    /// 165. In the reverse order it gives 160.
    /// </summary>
    public void RecalculateUnitStats()
    {
        // The table starts empty each time, so nothing from a previous calculation carries over.
        statValues.Clear();

        var hasUnitData = false;
        PlayerUnitData unitData = null;
        // Test-mission bonuses apply only to player units with an owner; the player's unit entry
        // has its unitId rewritten to this dataID when they differ.
        if (Game.testingMission && owningPlayer != null && !data.npc)
        {
            var playerData = owningPlayer.GetProperty<PlayerData>(PlayerProperty.PlayerData);
            hasUnitData = playerData.units.TryGetValue(dataID, out unitData);
            if (hasUnitData && unitData.unitId != dataID)
            {
                unitData.unitId = dataID;
            }
        }

        // Every stat type gets a base value for this level, and zero results are left out of the
        // table.
        for (int i = 0; i < EnumData<UnitStatType>.count; ++i)
        {
            var type = EnumData<UnitStatType>.values[i];
            var value = GameStatFunctions.GetUnitStatValue(type, data, level);
            if (hasUnitData)
            {
                value += GameStatFunctions.GetUnitStatBonuses(type, unitData, 0);
            }

            if (value != 0)
            {
                if (!statValues.ContainsKey(type))
                {
                    statValues.Add(type, value);
                }
                else
                {
                    statValues[type] += value;
                }
            }
        }

        for (int i = 0; i < modifiers.Count; ++i)
        {
            var modifier = modifiers[i];
            if (!statValues.ContainsKey(modifier.Value.type))
            {
                // A modifier on a stat with no base value gets a 0 entry first, so a
                // multiplicative modifier alone leaves it at 0.
                statValues.Add(modifier.Value.type, 0);
            }

            switch (modifier.Value.applyType)
            {
                case StatApplyType.Additive:
                    statValues[modifier.Value.type] += modifier.Value.value;
                    break;

                case StatApplyType.Multiplicative:
                    // A multiplicative value of 0.5 adds half of the running total, so 110 becomes
                    // 165.
                    statValues[modifier.Value.type] += statValues[modifier.Value.type] * modifier.Value.value;
                    break;
            }
        }

        // Entries matched by RemoveEmptyStatTypes are dropped only after all modifiers are
        // applied.
        statValues.RemoveAll(GameUnitDataDrivenAbility.RemoveEmptyStatTypes);
    }

    /// <summary>
    /// Missing stats read as 0. The result is clamped to the global cap when one is set.
    /// </summary>
    public float GetStatValue(UnitStatType type)
    {
        var value = 0f;
        statValues.TryGetValue(type, out value);

        var cap = float.MaxValue;
        // With no cap entry the stored value is returned; a cap of 10 turns 14 into 10.
        if (Game.dataModel.globals.maxStatCaps.TryGetValue(type, out cap))
        {
            value = Mathf.Min(value, cap);
        }
        return value;
    }

    /// <summary>
    /// Sums only additive modifiers of this type and ignores base values, so +5 and +10 give 15
    /// before the cap.
    /// </summary>
    public float GetAdditiveStatModifiers(UnitStatType type)
    {
        var total = 0f;
        for (int i = 0; i < modifiers.Count; ++i)
        {
            var modifier = modifiers[i];
            if (modifier.Value.type == type && modifier.Value.applyType == StatApplyType.Additive)
            {
                total += modifier.Value.value;
            }
        }

        var cap = float.MaxValue;
        if (Game.dataModel.globals.maxStatCaps.TryGetValue(type, out cap))
        {
            total = Mathf.Min(total, cap);
        }
        return total;
    }

    /// <summary>
    /// Starts at 1, so modifiers of 0.2 and 0.3 give 1.5.
    /// </summary>
    public float GetMultiplicativeStatModifiers(UnitStatType type)
    {
        var total = 1f;
        for (int i = 0; i < modifiers.Count; ++i)
        {
            if (modifiers[i].Value.type == type && modifiers[i].Value.applyType == StatApplyType.Multiplicative)
            {
                total += modifiers[i].Value.value;
            }
        }

        var cap = float.MaxValue;
        if (Game.dataModel.globals.maxStatCaps.TryGetValue(type, out cap))
        {
            total = Mathf.Min(total, cap);
        }
        return total;
    }

    /// <summary>
    /// Sets the state on every component with this ability id; AddAbility calls it through an RPC,
    /// sometimes before a new component exists.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected void ForceSetAbilityEnabled(int id, bool enabled)
    {
        for (int i = 0; i < abilities.Count; ++i)
        {
            if (abilities[i].abilityData.id == id)
            {
                abilities[i].forceActiveState = enabled;
            }
        }
    }

    /// <summary>
    /// Applied locally straight away, and broadcast by the caller as an RPC, so every client holds
    /// the same modifier list.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected void ApplyModifier(Guid id, DataDrivenAbilityModifierProperty property)
    {
        // Duplicate ids are allowed, and each call appends another entry under the same key.
        modifiers.Add(new KeyValuePair<Guid, DataDrivenAbilityModifierProperty>(id, property));
        RecalculateUnitStats();
        OnStatValueChanged.Invoke(property.type, GetStatValue(property.type));
    }

    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected void RemoveModifier(Guid id)
    {
        // Removes only the first entry with this id and stops, so stats and listeners update once
        // per call.
        for (int i = 0; i < modifiers.Count; ++i)
        {
            if (modifiers[i].Key == id)
            {
                var property = modifiers[i].Value;
                modifiers.RemoveAt(i);
                RecalculateUnitStats();
                OnStatValueChanged.Invoke(property.type, GetStatValue(property.type));
                return;
            }
        }
    }

    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected void RemoveModifierByType(UnitStatType type)
    {
        // Removes every modifier of this stat type whatever its source, and listeners hear of it
        // only when something was removed.
        if (modifiers.RemoveAll(q => q.Value.type == type) > 0)
        {
            RecalculateUnitStats();
            OnStatValueChanged.Invoke(type, GetStatValue(type));
        }
    }
    #endregion
}
