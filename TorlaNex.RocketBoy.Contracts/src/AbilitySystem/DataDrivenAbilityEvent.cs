/*
 * Numbers the events in order from 0, each name one past the one before, except where a name is
 * set equal to an earlier one.
 */
using ProtoBuf;

namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// Moments in an ability's life that fire its callbacks and effects. Animation events name
    /// them. Names that the code uses for the same moment share its value.
    /// </summary>
    [ProtoContract(EnumPassthru = true)]
    public enum DataDrivenAbilityEvent
    {
        /// <summary>
        /// Values are implicit: inserting or reordering a member shifts every later value, and
        /// because EnumPassthru writes the number, stored callbacks would then fire on a different
        /// event.
        /// </summary>
        Activate,
        MeleeDamageApplied,
        ModifierAdded,
        OnAbilityNoTargetsHit,
        OnAbilityStart,
        /// <summary>
        /// The three aliases take OnAbilityStart's value, 4, and OnAllyHit continues from it as 5,
        /// so the aliases leave no gap.
        /// </summary>
        ABILITY_USED = OnAbilityStart,
        Cast = OnAbilityStart,
        StartCooldown = OnAbilityStart,
        OnAllyHit,
        OnAuraTick,
        OnChannelBegin,
        OnChannelCanceled,
        OnChannelEnd,
        OnChannelFinish,
        OnChannelInterrupted,
        OnChargeCancel,
        OnChargeHitTargetVfx,
        OnChargesGained,
        OnDamage,
        OnDamageTaken,
        OnDealDamage,
        OnEnemyHit,
        OnItemEquipped,
        OnKill,
        OnModifierConclusion,
        OnOwnerAwake,
        OnOwnerDies,
        OnOwnerRecovers,
        OnProjectileCreation,
        Projectile = OnProjectileCreation,
        OnProjectileFinish,
        OnProjectileImpact,
        OnReloadEnd,
        OnReloadPlay,
        OnSelfHealReceived,
        OnSelfTakeDamageReceived,
        OnStop,
        OnSynergyApproved,
        OnSynergyFoundTarget,
        OnSynergyLostTarget,
        OnSynergyNotTriggered,
        OnSynergySuccess,
        /// <summary>
        /// Same pattern: SynergySuccess equals OnSynergySuccess, and OnSynergyTriggered takes the
        /// next number.
        /// </summary>
        SynergySuccess = OnSynergySuccess,
        OnSynergyTriggered,
        OnTargetInAura,
        OnTargetNotInAura,
        OnTick,
        OnTickVfx,
        OnToggleOff,
        OnToggleOn,
        OnUnitDied,
        OnUnitExecuted,
        OnUnitMovementFinish,
        OnUnitMovementStart,
        OnUnitTeleported,
        PrefabInstantiatedAtPosition,
        StartSynergyCountdown,
        StopSynergyCountdown
    }
}
