using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Base of the actions an ability runs; the ability picks the handler by the action's type.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(DataDrivenAbilityActionAddMovementLock))]
    [ProtoInclude(101, typeof(DataDrivenAbilityActionApplyModifier))]
    [ProtoInclude(102, typeof(DataDrivenAbilityActionRemoveModifier))]
    [ProtoInclude(103, typeof(DataDrivenAbilityActionSpawnUnit))]
    [ProtoInclude(104, typeof(DataDrivenAbilityActionDelayedAction))]
    [ProtoInclude(105, typeof(DataDrivenAbilityActionLookAt))]
    [ProtoInclude(106, typeof(DataDrivenAbilityActionSetTargets))]
    [ProtoInclude(107, typeof(DataDrivenAbilityActionTeleportUnit))]
    [ProtoInclude(108, typeof(DataDrivenAbilityActionDelayedAnimationAction))]
    [ProtoInclude(109, typeof(DataDrivenAbilityActionChargeMovement))]
    [ProtoInclude(110, typeof(DataDrivenAbilityActionCreateModifierArea))]
    [ProtoInclude(111, typeof(DataDrivenAbilityActionDodgeUnit))]
    [ProtoInclude(112, typeof(DataDrivenAbilityActionAnimationParameterAction))]
    [ProtoInclude(113, typeof(DataDrivenAbilityActionRemoveMovementLock))]
    [ProtoInclude(114, typeof(DataDrivenAbilityActionDebugLog))]
    [ProtoInclude(115, typeof(DataDrivenAbilityActionSwapSkin))]
    [ProtoInclude(116, typeof(DataDrivenAbilityActionSwapAbility))]
    public class DataDrivenAbilityActionBase
    {
    }
}
