/*
 * Builds, once in the static constructor, a table of 256 slots indexed by the byte value of a
 * NetRPCMethod, each holding the component type, the method name and the NetRPCMode read by
 * reflection. The lookup methods read that table directly, so any byte is a valid index and a
 * value without a Map call returns a null type, a null name and the default mode. Adding an enum
 * value therefore also needs a Map line here.
 */
using System;
using System.Reflection;

/// <summary>
/// Maps each NetRPCMethod to the component class and method it calls, and reads the method's
/// [NetRPC] mode.
/// </summary>
public static class RPCInvoker
{
    struct Target
    {
        public Type type;
        public string method;
        public NetRPC.NetRPCMode mode;
    }

    /// <summary>
    /// 256 covers every byte, which is the enum's underlying type, so indexing never runs out of
    /// range.
    /// </summary>
    static readonly Target[] targets = new Target[256];

    static RPCInvoker()
    {
        // Enum values count from 0 in declaration order: NetworkDestroy_NetView is 0 and
        // Damage_GameUnit is 8, so GetMethodName(8) returns "Damage".
        Map(NetRPCMethod.NetworkDestroy_NetView, typeof(NetView), "NetworkDestroy");
        Map(NetRPCMethod.ActivateAbility_GameUnit, typeof(GameUnit), "ActivateAbility");
        Map(NetRPCMethod.ActivateSynergy_GameUnit, typeof(GameUnit), "ActivateSynergy");
        // AddModifier_GameUnit, AddStatModifier and ApplyModifier_GameUnit all lead to
        // ApplyModifier, and both Die values to Die, so a receiver cannot tell them apart by
        // method name.
        Map(NetRPCMethod.AddModifier_GameUnit, typeof(GameUnit), "ApplyModifier");
        Map(NetRPCMethod.AddStatModifier, typeof(GameUnit), "ApplyModifier");
        Map(NetRPCMethod.AnimationMovement_GameUnit, typeof(GameUnit), "AnimationMovement");
        Map(NetRPCMethod.ApplyModifier_GameUnit, typeof(GameUnit), "ApplyModifier");
        Map(NetRPCMethod.CancelAbility_GameUnit, typeof(GameUnit), "CancelAbility");
        Map(NetRPCMethod.Damage_GameUnit, typeof(GameUnit), "Damage");
        Map(NetRPCMethod.Die_GameUnit, typeof(GameUnit), "Die");
        Map(NetRPCMethod.DieWithKiller_GameUnit, typeof(GameUnit), "Die");
        Map(NetRPCMethod.Dodge_GameUnit, typeof(GameUnit), "Dodge");
        Map(NetRPCMethod.ForceSetAbilityEnabled_GameUnit, typeof(GameUnit), "ForceSetAbilityEnabled");
        Map(NetRPCMethod.Knockback_GameUnit, typeof(GameUnit), "Knockback");
        Map(NetRPCMethod.RemoveModifier_GameUnit, typeof(GameUnit), "RemoveModifier");
        Map(NetRPCMethod.RemoveModifierByType_GameUnit, typeof(GameUnit), "RemoveModifierByType");
        Map(NetRPCMethod.RemoveStun_GameUnit, typeof(GameUnit), "RemoveStun");
        Map(NetRPCMethod.Revive_GameUnit, typeof(GameUnit), "Revive");
        Map(NetRPCMethod.SetImmunityDirections_GameUnit, typeof(GameUnit), "SetImmunityDirections");
        Map(NetRPCMethod.ShowQuickChatMsg_GameUnit, typeof(GameUnit), "ShowQuickChatMsg");
        Map(NetRPCMethod.Stun_GameUnit, typeof(GameUnit), "Stun");
        Map(NetRPCMethod.Teleport_GameUnit, typeof(GameUnit), "Teleport");
        Map(NetRPCMethod.BeginSpawning_LevelUnitSpawner, typeof(LevelUnitSpawner), "BeginSpawning");
        Map(NetRPCMethod.InvokeEvent_LevelUnitSpawner, typeof(LevelUnitSpawner), "InvokeEvent");
        Map(NetRPCMethod.SpawnUnit_LevelUnitSpawner, typeof(LevelUnitSpawner), "SpawnUnit");
        Map(NetRPCMethod.UnitSpawned_LevelUnitSpawner, typeof(LevelUnitSpawner), "UnitSpawned");
        Map(NetRPCMethod.Activate_Room, typeof(Room), "Activate");
        Map(NetRPCMethod.Deactivate_Room, typeof(Room), "Deactivate");
        Map(NetRPCMethod.SetNextRoom_Room, typeof(Room), "SetNextRoom");
        Map(NetRPCMethod.SetPreviousRoom_Room, typeof(Room), "SetPreviousRoom");
        Map(NetRPCMethod.SetupComplete_Room, typeof(Room), "SetupComplete");
        Map(NetRPCMethod.LaunchUnit_RoomConnector_Cannon, typeof(RoomConnector_Cannon), "LaunchUnit");
        Map(NetRPCMethod.ObjectSpawned_NetObjectSpawner, typeof(NetObjectSpawner), "ObjectSpawned");
        Map(NetRPCMethod.OnInterationTriggered_InteractionVolume, typeof(InteractionVolume), "OnInterationTriggered");
        Map(NetRPCMethod.SetProgress_ProgressVolume, typeof(ProgressVolume), "SetProgress");
    }

    /// <summary>
    /// The mode comes from the [NetRPC] attribute of the method (of any overload); All when none
    /// carries one.
    /// </summary>
    static void Map(NetRPCMethod rpc, Type type, string method)
    {
        var mode = NetRPC.NetRPCMode.All;
        // Public and non-public instance methods are searched by name, so every overload is
        // checked; the first one returned that carries [NetRPC] sets the mode. A name that matches
        // no method, such as after a rename, leaves the mode at All and still stores the string.
        foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (m.Name != method)
            {
                continue;
            }
            var attribute = (NetRPC)Attribute.GetCustomAttribute(m, typeof(NetRPC));
            if (attribute != null)
            {
                mode = attribute.mode;
                break;
            }
        }
        // The slot is overwritten if the same value is mapped twice; the last Map call wins.
        targets[(byte)rpc] = new Target { type = type, method = method, mode = mode };
    }

    public static Type GetClassType(byte rpc)
    {
        return targets[rpc].type;
    }

    public static Type GetClassType(NetRPCMethod rpc)
    {
        return GetClassType((byte)rpc);
    }

    public static string GetMethodName(byte rpc)
    {
        return targets[rpc].method;
    }

    /// <summary>
    /// Returns the mode cached at startup, so reflection runs only once per entry.
    /// </summary>
    public static NetRPC.NetRPCMode GetRPCMode(byte rpc)
    {
        return targets[rpc].mode;
    }

    public static NetRPC.NetRPCMode GetRPCMode(NetRPCMethod rpc)
    {
        return GetRPCMode((byte)rpc);
    }
}
