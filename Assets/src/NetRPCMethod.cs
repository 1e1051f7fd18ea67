/// <summary>
/// The RPCs a NetView can send; each value travels as one byte. A name reads Method_Class, and
/// RPCInvoker maps every value to its class and method.
/// </summary>
public enum NetRPCMethod : byte
{
    NetworkDestroy_NetView,
    ActivateAbility_GameUnit,
    ActivateSynergy_GameUnit,
    AddModifier_GameUnit,
    AddStatModifier,
    AnimationMovement_GameUnit,
    ApplyModifier_GameUnit,
    CancelAbility_GameUnit,
    Damage_GameUnit,
    Die_GameUnit,
    DieWithKiller_GameUnit,
    Dodge_GameUnit,
    ForceSetAbilityEnabled_GameUnit,
    Knockback_GameUnit,
    RemoveModifier_GameUnit,
    RemoveModifierByType_GameUnit,
    RemoveStun_GameUnit,
    Revive_GameUnit,
    SetImmunityDirections_GameUnit,
    ShowQuickChatMsg_GameUnit,
    Stun_GameUnit,
    Teleport_GameUnit,
    BeginSpawning_LevelUnitSpawner,
    InvokeEvent_LevelUnitSpawner,
    SpawnUnit_LevelUnitSpawner,
    UnitSpawned_LevelUnitSpawner,
    Activate_Room,
    Deactivate_Room,
    SetNextRoom_Room,
    SetPreviousRoom_Room,
    SetupComplete_Room,
    LaunchUnit_RoomConnector_Cannon,
    ObjectSpawned_NetObjectSpawner,
    OnInterationTriggered_InteractionVolume,
    SetProgress_ProgressVolume
}
