/*
 * Runs one configurable ability for the GameUnit on the same object, by way of a five-state
 * machine that Update advances from SetData onward: NOT_READY, then READY, STARTING, CASTING and
 * ACTIVE, and back to NOT_READY. Each transition raises ability events. ProcessIncomingEvent is
 * the hub for every event: it records the executing event, runs each configured callback whose
 * trigger matches through the type-keyed handler table built in Awake, plays visual effects, and
 * then sends any damage collected in activationDamage for that event. Handlers find targets
 * through GetTargets, which reads shared per-call context (getCastPoints, executingProjectile).
 * Callers therefore set that context just before raising an event and restore or clear it
 * afterwards. Readiness depends on cooldown, overheat, a regenerating magazine and eligibility
 * values tracked from game messages; SetData must follow OnEnable because it changes the state
 * machine that OnEnable builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;
using protobuf = ProtoBuf;
using Pathfinding;

/// <summary>
/// Uses the mTransform and mGameObject members of its CachedMonoBehaviour base throughout, and
/// needs a GameUnit component on the same object; without one, OnEnable logs an error and disables
/// the component.
/// </summary>
public class GameUnitDataDrivenAbility : CachedMonoBehaviour, IDataDrivenAbilityHandler
{
    //#################
    // Declare Variables
    //#################

    #region Declare_Variables
    private const string STAT_DAMAGE_PREFIX = "STAT_DAMAGE_";
    private const string WEAKNESS_DAMAGE_PREFIX = "WEAKNESS_DAMAGE_";

    /// <summary>
    /// One action waiting for a named animation event. key is the event string that releases it and
    /// action is the closure to run. sourceAction is the configured action it came from, used to
    /// group keys so one event runs each key at most once per source. timeout is an absolute
    /// Time.time after which OnAnimationEvent drops the entry.
    /// </summary>
    private struct AnimationDelayAction
    {
        public string key;
        public Action action;
        public DataDrivenAbilityActionBase sourceAction;
        public float timeout;
    }
    /// <summary>
    /// Created lazily by the delayed-animation handler. OnAnimationEvent returns it to the pool and
    /// sets it back to null once it is empty, so null means nothing is waiting.
    /// </summary>
    private PooledList<AnimationDelayAction>  waitingAnimEvents;

    // -----------------
    // State Machine
    // -----------------
    #region State_Machine

    public enum AbilityState
    {
        /// <summary>
        /// SetData puts the ability in this state, and every cancel, interruption or finished
        /// activation leads back to it. Its update moves on to READY once CanAbilityGotoReady
        /// passes, provided the unit is alive.
        /// </summary>
        NOT_READY,
        STARTING,           // moment cast requested
        CASTING,            // perform timing
        /// <summary>
        /// For most abilities this lasts ActiveDuration seconds. AbilityIsAttack abilities leave
        /// after one update, toggles stay until StartAbility switches them off, and auras with
        /// ToggleWhenTooFar stay while IsEligible holds.
        /// </summary>
        ACTIVE,
        /// <summary>
        /// Held while the ability could fire. It is rechecked every update. AutomaticCast abilities
        /// leave it for STARTING by themselves; others wait for StartAbility.
        /// </summary>
        READY,
    }
    /// <summary>
    /// Built once in SetupStateMachine and disposed in OnDestroy; abilityState reports NOT_READY
    /// while it is null.
    /// </summary>
    protected StateMachine<AbilityState> stateMachine;
    /// <summary>
    /// Allies found with a synergy ability outside NOT_READY while this ability casts. A fresh list
    /// is taken from the pool in SetupStateMachine on each enable, and OnDisable returns it.
    /// </summary>
    protected PooledList<GameUnit> synergyEligibleUnits;

    /// <summary>
    /// Time.time when the current CASTING or ACTIVE phase began, optionally shifted by a random
    /// amount. Cast and active durations, and the curve time in SampleCurve, are measured from it.
    /// </summary>
    protected float                                                             abilityWaitStartTime;
    #endregion State_Machine
    /// <summary>
    /// Time.time of the last OnAbilityStart; remainingCooldown counts down from lastCast plus the
    /// cooldown. SetData and ResetCooldown move it into the past so that part or all of the
    /// cooldown appears already spent.
    /// </summary>
    protected float                                                             lastCast                    = 0f;

    // Overheating:
    // - value: 0..1
    // - if value overheats (>= 1) then it will dissipate separately and all reset to 0
    public float                                                                overheatValue               { get; protected set; }
    /// <summary>
    /// Set when the dissipation coroutine finds the value at 1 while still in
    /// PRE_OVERHEAT_DISSIPATION, which marks the moment the ability overheated.
    /// </summary>
    public float                                                                lastOverheatTime            = 0f;

    /// <summary>
    /// Phase of OverheatDissipation. The PRE_ phases apply below the cap: first preOverheatDelay,
    /// then a drain of preOverheatRate per second. The POST_ phases follow reaching 1: first
    /// postOverheatDelay, then a drain of postOverheatRate per second. CanAbilityGotoReady blocks
    /// an OverHeat ability in both POST_ phases.
    /// </summary>
    public enum OverheatState
    {
        PRE_OVERHEAT_DELAY,
        PRE_OVERHEAT_DISSIPATION,
        POST_OVERHEAT_DELAY,
        POST_OVERHEAT_DISSIPATION,
    }
    /// <summary>
    /// Starts as PRE_OVERHEAT_DELAY, the enum's first value, and is set back to
    /// PRE_OVERHEAT_DISSIPATION when the coroutine runs out of heat.
    /// </summary>
    public OverheatState                                                        overheatState               { get; protected set; }
    /// <summary>
    /// The one running dissipation coroutine. UpdateOverheat stops it before starting a new one, so
    /// each activation restarts the pre-overheat delay from the beginning.
    /// </summary>
    private Coroutine                                                           overheatRoutine;

    /// <summary>
    /// These four read special data on every access, so each coroutine step sees the current
    /// values. A missing entry reads as 0: a delay of 0 is skipped, and a rate of 0 leaves the
    /// value where it is in that phase.
    /// </summary>
    public float                                                                preOverheatRate             { get { return GetSpecialData(DataDrivenAbilitySpecialDataType.PreOverheatDissipationRate); } }
    public float                                                                postOverheatRate            { get { return GetSpecialData(DataDrivenAbilitySpecialDataType.PostOverheatDissipationRate); } }
    public float                                                                preOverheatDelay            { get { return GetSpecialData(DataDrivenAbilitySpecialDataType.PreOverheatDissipationDelay); } }
    public float                                                                postOverheatDelay           { get { return GetSpecialData(DataDrivenAbilitySpecialDataType.PostOverheatDissipationDelay); } }

    // Regenerating Magazine:
    // - regenMagAmmo: ammo used to fire ability
    // - reloadDelay: time it takes to reset TTA on last shot
    // - regenMagSpeed:time it takes to produce 1 ammo
    public ObservedValue<int>                                                   regenMagAmmo                { get; private set; }
    /// <summary>
    /// Truncated from the float special data, so 6.9 gives a 6-round magazine.
    /// </summary>
    public int                                                                  regenMagMaxAmmo             { get { return (int)GetSpecialData(DataDrivenAbilitySpecialDataType.MagazineMaximum); } }
    public float                                                                regenMagSpeed               { get { return GetSpecialData(DataDrivenAbilitySpecialDataType.MagazineRegenRate); } }
    /// <summary>
    /// Extra wait added after a shot before refilling resumes. With regenMagSpeed 0.4 it is 1.0
    /// second, so the first refilled round arrives 1.4 seconds after the shot.
    /// </summary>
    private float                                                               reloadDelay                 { get { return regenMagSpeed * 2.5f; } }
    /// <summary>
    /// Reference time for the next refill: a round is added once Time.time is regenMagSpeed past
    /// it. A shot moves it into the future by reloadDelay.
    /// </summary>
    private float                                                               regenMagLastAmmoReload      = 0f;
    /// <summary>
    /// Non-null while RegenerateMagazine runs. RestartRegenMagTimer starts a coroutine only when
    /// this is null, and the coroutine clears it when the magazine is full.
    /// </summary>
    private Coroutine                                                           regenRoutine;

    // Sorting:
    // - Cached reference to sorting methods
    // - Timestamps for last sort
    protected Vector3                                                           sortingCenterPoint;
    /// <summary>
    /// Key selectors created once in InitializeSortingFunctions, so GetTargets can pass the same
    /// delegates to Sort_NoHeapAlloc on every call instead of building new ones.
    /// </summary>
    protected Func<GameUnit, float>                                             SortByTauntFunc;
    protected Func<GameUnit, float>                                             SortByRangeFunc;
    protected Func<GameUnit, float>                                             SortByHealthFunc;
    protected Func<GameUnit, float>                                             SortByBossesFirstFunc;
    protected Func<GameUnit, float>                                             SortByRandomFunc;
    protected Func<GameUnit, float>                                             SortByLookVectorFunc;

    //####################
    // ID
    //####################
    [ReadOnly]
    public string                                                   abilityName;
    /// <summary>
    /// Set through SetData. Most members read it without a null check, which is why Update does
    /// nothing until it is assigned.
    /// </summary>
    public DataDrivenAbility                                        abilityData                { get; protected set; }
    protected int                                                   abilityId                  { get { return abilityData.id; } }

    //####################
    // Gameplay
    //####################

    public GameUnit                                                 unit                        { get; protected set; }
    /// <summary>
    /// For player item abilities, additive damage is scaled from this item; if it is null, the
    /// damage step logs an error and returns before anything is added for that property.
    /// </summary>
    public LootedItem                                               associatedItem              { get; protected set; }
    public int                                                      assignedSlot                { get; protected set; } // INVALID_SLOT=-1, SLOT_ULT=4...
    public AbilityState                                             abilityState { get { return stateMachine == null ? AbilityState.NOT_READY : stateMachine.currentState; } }
    /// <summary>
    /// Shared per-call context. When set, its points replace the unit position as the Origin
    /// location, serve as the Projectile fallback location, and become the cast points for the
    /// empty effect. Projectile callbacks, modifier ticks and modifier areas set it around a single
    /// event, then null or restore it. The CUSTOM targeter shape also sets it as a side effect of
    /// GetTargets.
    /// </summary>
    public Func<Vector3[]>                                          getCastPoints               { get; set; }
    /// <summary>
    /// The event being processed. ProcessIncomingEvent sets it first, and new damage entries copy
    /// it as their triggerEvent. Nested or delayed processing saves and restores it, so damage
    /// gathered for an outer event is still sent under that outer event.
    /// </summary>
    protected DataDrivenAbilityEvent                                executingEvent;
    /// <summary>
    /// Projectiles spawned by this ability's effects: added in OnProjectileSpawned and removed in
    /// OnProjectileComplete.
    /// </summary>
    protected PooledList<VisualEffects.ProjectileProperties>        projectileProperties;
    /// <summary>
    /// Projectile whose callback is running. It is non-null only inside the OnProjectile handlers,
    /// where knockback direction, Projectile target locations and the projectile teleport read it.
    /// </summary>
    protected VisualEffects.ProjectileProperties                    executingProjectile;
    /// <summary>
    /// Events that already played visual effects during the current ProcessIncomingEvent. It is
    /// checked so the fallback empty effect plays only when nothing else did, and cleared at the
    /// end of each processed event.
    /// </summary>
    protected PooledList<DataDrivenAbilityEvent>                    firedEvents;
    /// <summary>
    /// Unity AnimationCurve objects built from data curves on first sample, then reused for every
    /// later sample of the same curve object.
    /// </summary>
    protected PooledDictionary<DataDrivenAbilityCurve, AnimationCurve> curves;
    /// <summary>
    /// Running value per eligibility requirement, added to or set from game messages and compared
    /// in IsEligible. OnAbilityStart removes the entries of requirements marked resetOnUse.
    /// </summary>
    protected PooledDictionary<DataDrivenAbilityEligibility, float> trackedEligibility;
    /// <summary>
    /// Damage collected per target until SendActivationDamageEvents sends it for its trigger event.
    /// Each target keeps one AbilityDamage, so several modifier properties sum into a single damage
    /// RPC.
    /// </summary>
    protected PooledDictionary<GameUnit, AbilityDamage>             activationDamage;
    /// <summary>
    /// Maps each concrete action type to its handler. ProcessAbilityAction looks up the exact
    /// runtime type, so a subclass of a registered action type finds no handler.
    /// </summary>
    protected PooledDictionary<Type, Action<DataDrivenAbilityActionBase>> abilityActions;
    /// <summary>
    /// Makes OnOwnerAwake and OnItemEquipped fire once, even if SetData runs more than once or the
    /// unit raises its initialization event repeatedly.
    /// </summary>
    protected bool                                                  firedInitializationEvents;
    public bool isSynergyAbility { get { return HasBehavior(DataDrivenAbilityBehavior.SynergyAbility); } }
    public bool isSecondaryAbility { get; set; }
    /// <summary>
    /// Awake sets this true. While it is false, CanAbilityGotoReady fails every check, which keeps
    /// the ability out of READY and makes owner starts fail.
    /// </summary>
    public bool                                                     forceActiveState            { get; set; }
    /// <summary>
    /// Raised when an owner start is rejected because the regenerating magazine is empty, right
    /// after the refill delay is restarted.
    /// </summary>
    public event Action                                             FireAttemptOnEmpty;

    /// <summary>
    /// True once this cast has paired with a synergy partner, either by activating a partner itself
    /// or by receiving a partner's RPC. While true, SetUnitStateIdle and
    /// SetUnitStateCanceledAbility return early, and CheckNearbySynergyUnits stops scanning and
    /// drops every remembered partner.
    /// </summary>
    protected bool                                                  synergyTriggered;

    #region Behavior Declarations
    /// <summary>
    /// Created once in Awake. It hands SampleCurve to float values that depend on curves, so they
    /// sample at the current cast or active progress.
    /// </summary>
    protected Func<DataDrivenAbilityCurve, float>                   getCurveFunc;


    /// <summary>
    /// Per-instance lock key (behavior name plus instance id). This lets the ability release its
    /// own movement lock without touching locks held by other abilities or by lock actions.
    /// </summary>
    protected string                                                mLockMovementString;

    /// <summary>
    /// Clones of the ability's effect prefabs made in SetupVisualEffects. Every event plays through
    /// each clone, and projectile callbacks are ignored unless the projectile's sender is one of
    /// them.
    /// </summary>
    public List<VisualEffects>                                      visualEffects               = new List<VisualEffects>();
    /// <summary>
    /// Modifier applications made by an Aura ability, keyed by application id. They are used to
    /// avoid reapplying a modifier to a target that already has it, and to remove applications when
    /// a target leaves the aura or the ability leaves ACTIVE.
    /// </summary>
    protected Dictionary<Guid, AppliedPropertyModifierInfo>         auraModifiers = new Dictionary<Guid, AppliedPropertyModifierInfo>();
    /// <summary>
    /// Targets that received modifiers during the current ACTIVE phase, duplicates included. If it
    /// is empty when ACTIVE ends, OnAbilityNoTargetsHit is raised.
    /// </summary>
    protected List<GameUnit> allHitTargets = new List<GameUnit>();

    /// <summary>
    /// One modifier property applied to one target. id is the key sent with the apply and remove
    /// RPCs. The two routines are the pending timed removal and the tick, kept so
    /// RemoveModifierFromTarget can cancel both and neither runs after removal.
    /// </summary>
    protected class AppliedPropertyModifierInfo
    {
        public Guid id;
        public DataDrivenAbilityModifier sourceModifier;
        public DataDrivenAbilityModifierProperty sourceProperty;
        public DataDrivenAbilityActionApplyModifier sourceAction;
        public float applyTime;
        public GameUnit target;
		public ThreadedDelegate.CancelableRoutine tickRoutine;
        public ThreadedDelegate.CancelableRoutine removeRoutine;
    }
    #endregion Behavior Declarations

    /// <summary>
    /// Tag for routines the ability may need to stop. SetData sets it to the instance id, and
    /// CancelAbility and OnDisable pass it to ThreadedDelegate.CancelAll. Only routines started
    /// with this tag are cancelled by those calls.
    /// </summary>
    protected string                                                delegateTag = string.Empty;

    #endregion Declare_Variables

    //##################
    // Dummy Visualizer
    //##################

    #region Dummy_Visualizer
    protected static Dictionary<string, DataDrivenAbilityEvent> cachedEventNames = new Dictionary<string, DataDrivenAbilityEvent>(Comparers.String);
    /// <summary>
    /// Pooled record describing one targeter shape test: shape, range, size, center, whether it
    /// succeeded, and a frame number. GetVisualizer hands out one static instance.
    /// </summary>
    public class Visualizer : IPooledObject
    {
        public DataDrivenAbilityTargeterShapeType shape;
        public float range;
        public float size;
        public Vector3 center;
        public bool wasSuccess;
        public int frame;

        public bool isPooled { get; set; }

        public void OnPoppedFromPool()
        {
            isPooled = false;
        }

        public void OnPushedToPool()
        {
            isPooled = true;
        }
    }
    static Visualizer dummyRuntimeVisualizer = new Visualizer();
    #endregion Dummy_Visualizer

    #region Data_Actions
    /// <summary>
    /// Sets an integer animator parameter, and when duration is positive, sets it back to 0 after
    /// that many seconds. The reset is keyed by unit and parameter name, and any pending reset with
    /// that key is cancelled first. A repeat within the duration therefore extends the effect
    /// instead of being cut short by the older reset.
    /// </summary>
    protected virtual void DataDrivenAbilityActionAnimationParameterActionHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionAnimationParameterAction action = baseAction as DataDrivenAbilityActionAnimationParameterAction;

        int parameterID = Animator.StringToHash(action.parameterName);
        unit.mAnimator.SetInteger(parameterID, action.parameterValue);

        string key = $"{unit.GetInstanceID()}AnimParam{action.parameterName}";
        ThreadedDelegate.CancelAll(key);

        if (action.duration > 0f)
        {
            ThreadedDelegate.ExecuteDelayed(action.duration, delegate ()
            {
                unit.mAnimator.SetInteger(parameterID, 0);
            }, key);
        }
    }
    /// <summary>
    /// Confusion resistance works as a chance from 0 to 1. With 0.3, about 30 percent of
    /// applications return without effect, because Random.value is at most 0.3 that often.
    /// </summary>
    protected virtual void ApplyModifierToTarget_CONFUSION(GameUnit target, AppliedPropertyModifierInfo property)
    {
        float confusionResistance = target.GetStatValue(UnitStatType.ConfusionResistance);
        if (confusionResistance >= UnityEngine.Random.value)
        {
            return;
        }

        ApplyGenericModifier(target, property);
    }
    /// <summary>
    /// Turns one damage property into a value summed into dmg. The perk-adjusted value is scaled
    /// according to the ability kind, then the attacker's additive modifiers are added and its
    /// multiplier applied. Elemental hits on NPC targets then add the target's matching stat, while
    /// base damage applies resistance, crit, life steal and reflect. Any negative result (negative
    /// means damage) may splash and stun before it is recorded. Only the amount lands in dmg; the
    /// caller's event sends it later.
    /// </summary>
    protected virtual void ApplyModifierToTarget_STAT_DAMAGE_X(GameUnit target, AppliedPropertyModifierInfo property, AbilityDamage dmg)
    {
        float mod = property.sourceProperty.GetPerkValue(unit.playerUnitData?.perkUpgrades);
        // Percentage values are a fraction of the target's max health: -0.1 against 500 max health
        // gives -50. Additive values go through the kind-specific scaling below.
        switch (property.sourceProperty.applyType)
        {
            case StatApplyType.Additive:
                // The branches are checked in order, so an ability with several behavior flags
                // uses the first one that matches. NPC abilities that are not item abilities scale
                // with the unit's level.
                if (unit.data.npc && !HasBehavior(DataDrivenAbilityBehavior.ItemAbility))
                {
                    mod = StatFunctions.GetScaledDamage(mod, unit.level, Game.dataModel.gameMetaData, unit.data);
                }
                else if (HasBehavior(DataDrivenAbilityBehavior.SynergyAbility))
                {
                    mod = StatFunctions.GetScaledSynergyDamage(mod, unit.level, Game.dataModel.gameMetaData, unit.data, abilityData);
                }
                else if (HasBehavior(DataDrivenAbilityBehavior.InherentAttack))
                {
                    // InherentAttack discards the configured value and uses the unit's inherent
                    // damage instead.
                    mod = GameStatFunctions.GetUnitInherentDamage(unit);
                }
                else if (HasBehavior(DataDrivenAbilityBehavior.ItemAbility))
                {
                    if (unit.data.npc)
                    {
                        mod = StatFunctions.GetScaledDamage(mod, unit.level, Game.dataModel.gameMetaData, unit.data);
                    }
                    else
                    {
                        // Player item abilities scale from the item, so without an item nothing
                        // can be recorded for this property.
                        if (associatedItem == null)
                        {
                            GLog.LogErrorFormat("No associated item for ability {0}", abilityData.id);
                            return;
                        }
                        mod = StatFunctions.GetScaledItemAbilityDamage(mod, associatedItem, Game.dataModel.gameMetaData);
                    }
                }
                break;

            case StatApplyType.Percentage:
                mod *= target.maxHealth;
                break;
        }

        // Stat used to deal damage
        UnitStatType damageType = property.sourceProperty.type;

        // Additive damage bonus multiplied in
        mod += unit.GetAdditiveStatModifiers(property.sourceProperty.type);

        // Multiplicative damage bonus multiplied in
        mod *= unit.GetMultiplicativeStatModifiers(property.sourceProperty.type);

        // Only NPC targets get the elemental adjustment. The stat name is rebuilt as text:
        // STAT_DAMAGE_WATER becomes WATER, then the second prefix plus WATER. Enum.Parse throws if
        // UnitStatType has no member with that name.
        if (IsElemental(property.sourceProperty.type) && target.data.npc)
        {
            string t = property.sourceProperty.type.ToString().Replace(STAT_DAMAGE_PREFIX, string.Empty);
            UnitStatType typeDamageType = (UnitStatType)Enum.Parse(typeof(UnitStatType), WEAKNESS_DAMAGE_PREFIX + t);
            float typeWeakness = target.GetStatValue(typeDamageType);

            // Target type weakness added to the unit base damage
            mod += typeWeakness;
        }
        else if(property.sourceProperty.type == UnitStatType.STAT_DAMAGE_BASE && mod < 0)
        {
            // Target Damage Reduction
            mod += target.GetStatValue(UnitStatType.DamageResist);
            // Resistance is added to the negative damage: -40 with 15 resistance becomes -25. If
            // resistance meets or exceeds the damage, the method returns and records nothing at
            // all, not even a zero.
            if (mod >= 0)
            {
                return;
            }

            // Chance of base damage to be a crit
            float critChance = unit.GetStatValue(UnitStatType.CritChancePercent);
            // Crit chance is the base value plus the additive bonus, then increased by itself
            // times the multiplicative modifier. Base 0.1 plus additive 0.05 with multiplier 0.2
            // gives 0.15 + 0.03 = 0.18.
            critChance += unit.GetAdditiveStatModifiers(UnitStatType.CritChancePercent);
            critChance += (critChance * unit.GetMultiplicativeStatModifiers(UnitStatType.CritChancePercent) );
            // A crit records the damage under CritDamage instead of the base stat. The damage is
            // multiplied by the global crit multiplier plus the attacker's CritDamage multiplier,
            // so -25 with 1.5 and 0.5 becomes -50, and then the additive CritDamage bonus is
            // added.
            if (UnityEngine.Random.value <= critChance)
            {
                damageType = UnitStatType.CritDamage;
                mod *= Game.dataModel.globals.critDamageMultiplier + unit.GetMultiplicativeStatModifiers(damageType);
                mod += unit.GetAdditiveStatModifiers(damageType);
            }

            // Life steal is added as a rounded-up whole number to the same damage record. This
            // only happens for base damage that got past resistance.
            dmg.values.AddOrSum(UnitStatType.LifeStealPercent, Mathf.CeilToInt(unit.GetStatValue(UnitStatType.LifeStealPercent)));

            // If we're going to take damage, check if we're going to reflect it
            float folieReflectPercent = target.GetStatValue(UnitStatType.FolieReflectPercent);
            // Reflect builds a second damage record that runs from the receiver back to the
            // sender, sent through the attacker's RPC. The value is negated and floored, so any
            // positive reflect value is at least -1.
            if (folieReflectPercent > 0)
            {
                AbilityDamage reflected = new AbilityDamage();
                reflected.senderID = dmg.receiverID;
                reflected.receiverID = dmg.senderID;
                reflected.values.Add(UnitStatType.FolieReflectPercent, Mathf.FloorToInt(-folieReflectPercent));
                unit.RPC(NetRPCMethod.Damage_GameUnit, reflected);
            }
        }

        if (mod < 0)
        {
            // Deal splash damage to targets first before damaging parent
            float splashAttackAmount = GetSpecialData(DataDrivenAbilitySpecialDataType.HasSplashDamage);
            // HasSplashDamage is a fraction of the hit. Each unit found around the applying
            // action's targeter gets its own damage RPC carrying the hit's magnitude times that
            // fraction, rounded up: a -40 hit with 0.5 sends 20. Splash targeting skips the
            // line-of-sight check.
            if (splashAttackAmount > 0)
            {
                AbilityDamage splashDamage = new AbilityDamage();
                splashDamage.senderID = unit.id;
                splashDamage.values.Add(UnitStatType.STAT_DAMAGE_BASE, Mathf.CeilToInt(-mod * splashAttackAmount));

                // The targeter is copied so that setting the team below does not change the
                // ability data used by later applications.
                DataDrivenAbilityTargeter splashTargeter = ProtoSerializer.Copy(property.sourceAction.target);
                splashTargeter.team = unit.team;

                PooledList<GameUnit> targets = GetTargets(splashTargeter, unit, -1, -1f, false);
                for (int i = 0; i < targets.Count; i++)
                {
                    splashDamage.receiverID = targets[i].id;
                    targets[i].RPC(NetRPCMethod.Damage_GameUnit, splashDamage);
                    FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSelfHealReceived, targets[i], target.mTransform.position, true);
                }
            }
            
            // Chance to stun target
            float attackStunChance = unit.GetMultiplicativeStatModifiers(UnitStatType.StunChancePercent) - 1;
            // The chance is the attacker's multiplicative StunChancePercent modifier minus 1, so a
            // 1.25 multiplier gives a 25 percent chance of a half-second stun keyed by this
            // application's id.
            if (attackStunChance > 0 && UnityEngine.Random.value <= attackStunChance)
            {
                target.RPC(NetRPCMethod.Stun_GameUnit, property.id.ToString(), 0.5f);
            }
        }

        // Rounding goes away from zero: -12.2 becomes -13 and 7.2 becomes 8, so any nonzero
        // fraction counts as at least one point.
        if (mod < 0)
        {
            dmg.values.AddOrSum(damageType, Mathf.FloorToInt(mod));
        }
        else
        {
            dmg.values.AddOrSum(damageType, Mathf.CeilToInt(mod));
        }
    }
    /// <summary>
    /// Matches the five elemental damage stats that ApplyModifierToUnit routes here;
    /// STAT_DAMAGE_BASE is routed here too but is not elemental.
    /// </summary>
    private bool IsElemental(UnitStatType type)
    {
        switch(type)
        {
            case UnitStatType.STAT_DAMAGE_FIRE:
            case UnitStatType.STAT_DAMAGE_WIND:
            case UnitStatType.STAT_DAMAGE_WATER:
            case UnitStatType.STAT_DAMAGE_EARTH:
            case UnitStatType.STAT_DAMAGE_ELECTRIC:
            {
                return true;
            }
            default:
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Converts a bonus stat into a persistent modifier of the matching damage stat instead of
    /// dealing damage now. The value is perk-adjusted and, when additive, scaled by the target's
    /// level rather than the attacker's.
    /// </summary>
    protected virtual void ApplyModifierToTarget_STATBONUS_DAMAGE_X(GameUnit target, AppliedPropertyModifierInfo property)
    {
        // Even though the stats are extended this way by Type, I didn't expose the type to the designers
        // so we will do this conversion for now.
        UnitStatType damageType = (UnitStatType)Enum.Parse(typeof(UnitStatType), property.sourceProperty.type.ToString().Replace("STATBONUS_", "STAT_"));

        // The property is copied so that the converted type and scaled value do not overwrite the
        // shared ability data.
        DataDrivenAbilityModifierProperty replacement = TypeModelSerializer.Copy<DataDrivenAbilityModifierProperty>(property.sourceProperty);
        replacement.type = damageType;
        replacement.value = replacement.GetPerkValue(unit.playerUnitData?.perkUpgrades);
        if (replacement.applyType == StatApplyType.Additive)
        {
            replacement.value = StatFunctions.GetScaledDamage(replacement.value, target.level, Game.dataModel.gameMetaData, unit.data);
        }

        // From here on the info object carries the scaled copy. Its id is unchanged, so a later
        // removal still matches this application.
        property.sourceProperty = replacement;
        ApplyGenericModifier(target, property);
    }
    /// <summary>
    /// The property value is truncated to an int and sent as the target's immunity directions.
    /// </summary>
    protected virtual void ApplyModifierToTarget_DIRECTIONAL_IMMUNITY(GameUnit target, AppliedPropertyModifierInfo property)
    {
        target.RPC(NetRPCMethod.SetImmunityDirections_GameUnit, (int)property.sourceProperty.value);
    }
    /// <summary>
    /// Pushes the target knockbackDistance along the running projectile's velocity, or away from
    /// this ability's position when no projectile is running. A target whose knockback resistance
    /// is about 1 is skipped. Velocity comes from the modifier's KnockbackVelocity property (the
    /// last one if there are several) and is 0 when there is none.
    /// </summary>
    protected virtual void ApplyModifierToTarget_KNOCKBACK_DISTANCE(GameUnit target, AppliedPropertyModifierInfo property)
    {
        float knockbackResistance = target.GetStatValue(UnitStatType.KnockbackResistance);
        if (Mathf.Approximately(knockbackResistance, 1f))
        {
            return;
        }

        float knockbackDistance = property.sourceProperty.GetPerkValue(unit.playerUnitData?.perkUpgrades);
        // location holds a direction until the final assignment turns it into a point. A target 3
        // units east of the caster, pushed a distance of 2, lands 5 units east.
        Vector3 location = mTransform.position;
        if (executingProjectile != null)
        {
            location = executingProjectile.velocity;
        }
        else
        {
            location = target.mTransform.position - location;
        }

        location = target.mTransform.position + location.normalized * knockbackDistance;

        float velocity = 0f;
        // KnockbackVelocity properties are not applied on their own (ApplyModifierToUnit ignores
        // them); their value is read here and travels with the knockback.
        for (int i = 0; i < property.sourceModifier.properties.Count; i++)
        {
            if (property.sourceModifier.properties[i].type == UnitStatType.KnockbackVelocity)
            {
                velocity = property.sourceModifier.properties[i].value;
            }
        }
        target.RPC(NetRPCMethod.Knockback_GameUnit, location, velocity);
    }
    /// <summary>
    /// Root resistance subtracts seconds from the duration: 2 seconds with 0.5 resistance locks for
    /// 1.5 seconds. Only a result below 0 skips the root; exactly 0 still locks and then unlocks on
    /// the next delayed call.
    /// </summary>
    protected virtual void ApplyModifierToTarget_ROOT(GameUnit target, AppliedPropertyModifierInfo property)
    {
        float rootResist = target.GetStatValue(UnitStatType.RootResistance);
        float duration = property.sourceModifier.GetPerkDuration(unit.playerUnitData?.perkUpgrades);
        float adjustedDuration = duration - rootResist;
        if (adjustedDuration < 0)
        {
            return;
        }
        // The key combines this ability instance with the application id, so overlapping roots
        // each hold and release their own lock.
        string lockId = GetInstanceID().ToString() + property.id;
        target.LockMovement(lockId);

        // This unlock is not tagged, so CancelAbility does not cut a root short.
        ThreadedDelegate.ExecuteDelayed(adjustedDuration, delegate ()
        {
            target.UnlockMovement(lockId);
        });
    }
    /// <summary>
    /// Stuns the target for the duration minus sleep resistance, and wakes it on the first health
    /// change that is damage. The listener is registered before the resistance check, so it is
    /// added even when the stun is fully resisted.
    /// </summary>
    protected virtual void ApplyModifierToTarget_SLEEP(GameUnit target, AppliedPropertyModifierInfo property)
    {
        float sleepResist = target.GetStatValue(UnitStatType.SleepResistance);
        string stunKey = property.id.ToString();

        // The listener removes itself on any health change. A heal arriving before damage
        // therefore ends the wake-on-damage watch without ending the stun. The delayed call below
        // removes the listener after the full, unresisted duration in any case.
        UnityAction<GameUnit, GameObject, int> sleepAction = null;
        sleepAction = (GameUnit targ, GameObject hitter, int dmg) =>
        {
            if (dmg < 0)
            {
                target.RPC(NetRPCMethod.RemoveStun_GameUnit, stunKey);
            }
            target.OnUnitHealthChanged.RemoveListener(sleepAction);
        };
        target.OnUnitHealthChanged.AddListener(sleepAction);

        float duration = property.sourceModifier.GetPerkDuration(unit.playerUnitData?.perkUpgrades);

        ThreadedDelegate.ExecuteDelayed(duration, delegate ()
        {
            target.OnUnitHealthChanged.RemoveListener(sleepAction);
        });

        // Same subtraction as root: 3 seconds against 1 second of resistance sleeps for 2 seconds,
        // and a negative result sends no stun.
        float adjustedDuration = duration - sleepResist;
        if (adjustedDuration < 0)
        {
            return;
        }

        target.RPC(NetRPCMethod.Stun_GameUnit, stunKey, adjustedDuration);
    }
    /// <summary>
    /// Same subtraction as root: a 1-second stun against 0.25 resistance lasts 0.75 seconds. The
    /// stun is keyed by this application's id.
    /// </summary>
    protected virtual void ApplyModifierToTarget_STUN(GameUnit target, AppliedPropertyModifierInfo property)
    {
        float stunResist = target.GetStatValue(UnitStatType.StunResistancePercent);
        float duration = property.sourceModifier.GetPerkDuration(unit.playerUnitData?.perkUpgrades);
        float adjustedDuration = duration - stunResist;
        if (adjustedDuration < 0)
        {
            return;
        }

        target.RPC(NetRPCMethod.Stun_GameUnit, property.id.ToString(), adjustedDuration);
    }
    /// <summary>
    /// Applies every modifier whose name matches the action to each target of the action's
    /// targeter. Per target it reuses or creates the pending AbilityDamage, stamped with the
    /// executing event. It then builds one application record per property with a fresh id,
    /// schedules timed removal and ticking where configured, and applies it. Damage is only
    /// recorded here; ProcessIncomingEvent or the calling routine sends it afterwards. An error is
    /// logged if no modifier has the name.
    /// </summary>
    protected virtual void DataDrivenAbilityActionApplyModifierHandler(DataDrivenAbilityActionBase baseAction)
    {
        var action = baseAction as DataDrivenAbilityActionApplyModifier;

        bool found = false;
        // Get the modifier
        for (int index = 0; index < abilityData.modifiers.Count; index++)
        {
            DataDrivenAbilityModifier modifier = abilityData.modifiers[index];
            if (modifier.name != action.modifierName)
            {
                continue;
            }

            found = true;

            // Get the targets of the modifier
            PooledList<GameUnit> targets = GetTargets(action.target, null);
            // Go through each target so we can apply the modifier and record the damage applied
            for (int targetIndex = 0; targetIndex < targets.Count; targetIndex++)
            {
                AbilityDamage dmg;
                GameUnit target = targets[targetIndex];

                // Aura abilities skip a target that already holds this modifier, so repeated aura
                // passes do not stack it. A new target raises OnTargetInAura. executingEvent is
                // restored afterwards because that nested call overwrites it, and the damage below
                // must carry the outer event.
                if (HasBehavior(DataDrivenAbilityBehavior.Aura))
                {
                    bool found2 = false;
                    foreach (var kv in auraModifiers)
                    {
                        if (kv.Value.target == target && kv.Value.sourceModifier == modifier)
                        {
                            found2 = true;
                            break;
                        }
                    }
                    if (found2)
                    {
                        continue;
                    }

                    var auraOriginalEvent = executingEvent;
                    ProcessIncomingEvent(DataDrivenAbilityEvent.OnTargetInAura);
                    executingEvent = auraOriginalEvent;
                }

                // Several properties, modifiers and actions within one event add into the same
                // record for a target, so that target receives a single damage RPC.
                if (!activationDamage.TryGetValue(target, out dmg))
                {
                    dmg = new AbilityDamage();
                    activationDamage[target] = dmg;
                }
                // Sender and receiver are network view ids. OnGameUnitHealthChanged later turns
                // them back into objects to decide whether this ability caused a hit.
                dmg.triggerEvent = executingEvent;
                dmg.senderID = unit.mNetworkView.id;
                dmg.receiverID = target.mNetworkView.id;

                // Apply the damage for each property of the modifier
                for (int modIndex = 0; modIndex < modifier.properties.Count; modIndex++)
                {
                    DataDrivenAbilityModifierProperty property = modifier.properties[modIndex];

                    var guid = Guid.NewGuid();
                    AppliedPropertyModifierInfo info = new AppliedPropertyModifierInfo()
                    {
                        id = guid,
                        applyTime = Time.time,
                        sourceModifier = modifier,
                        sourceProperty = property,
                        sourceAction = action,
                        target = target,
                    };
                    // Every property of an aura modifier is tracked separately under its own id.
                    // RemoveAuraCheck and ClearAuraModifiers remove them individually.
                    if (HasBehavior(DataDrivenAbilityBehavior.Aura))
                    {
                        auraModifiers.Add(guid, info);
                    }

                    // modifier.duration only decides whether a timed removal exists. The delay
                    // itself is the perk-adjusted duration.
                    if (modifier.duration > 0)
                    {
                        float duration = modifier.GetPerkDuration(unit.playerUnitData?.perkUpgrades);
                        info.removeRoutine = ThreadedDelegate.ExecuteDelayed(duration, () => { RemoveModifierFromTarget(target, info); });
                    }

                    // Ticks every tickRate seconds for the perk-adjusted duration. Each tick
                    // temporarily swaps in a copy of the action centered on Origin and sets
                    // getCastPoints to the target's position, so any targeting during the tick is
                    // centered on the ticked unit. The damage is sent right after the tick's
                    // effects, and the saved action is put back afterwards.
                    if (modifier.tickRate > 0)
                    {
                        float duration = modifier.GetPerkDuration(unit.playerUnitData?.perkUpgrades);
                        // The copy is made once, when the tick starts, so changing its center does
                        // not alter the action shared by other applications.
                        DataDrivenAbilityActionApplyModifier tempAction = TypeModelSerializer.Copy<DataDrivenAbilityActionApplyModifier>(info.sourceAction);
                        tempAction.target.center = DataDrivenAbilityTargetLocation.Origin;
                        info.tickRoutine = ThreadedDelegate.ExecuteTick(duration, modifier.tickRate, delegate ()
                        {
                            // A dead target ends its own tick: the application is removed and the
                            // tick cancelled, so it does not keep hitting a corpse for the rest of
                            // the duration.
                            if (!target.isAlive)
                            {
                                RemoveModifierFromTarget(target, info);
                                info.tickRoutine.Cancel();
                                return;
                            }
                            // The tick reuses the dmg variable of the enclosing loop, so
                            // ApplyModifierToUnit below always gets the record looked up for this
                            // tick's target.
                            var originalActionRef = info.sourceAction;
                            info.sourceAction = tempAction;
                            getCastPoints = delegate
                            {
                                return new Vector3[] { target.mTransform.position };
                            };
                            if (!activationDamage.TryGetValue(target, out dmg))
                            {
                                dmg = new AbilityDamage();
                                activationDamage[target] = dmg;
                            }
                            // The tick damage is stamped with whatever event is executing when the
                            // tick runs, and sent right after using the same event value saved
                            // below.
                            dmg.triggerEvent = executingEvent;
                            dmg.senderID = unit.mNetworkView.id;
                            dmg.receiverID = target.mNetworkView.id;

                            var originalEvent = executingEvent;
                            ApplyModifierToUnit(target, info, dmg);
                            FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnTickVfx, target, target.mTransform.position, true);
                            ProcessIncomingEvent(DataDrivenAbilityEvent.OnTickVfx);
                            SendActivationDamageEvents(originalEvent);
                            info.sourceAction = originalActionRef;
                            getCastPoints = null;
                        });
                    }

                    // Apply the modifier and any damage event
                    ApplyModifierToUnit(target, info, dmg);
                }

                // The effect plays at the targeter's center resolved for this target. It is
                // recorded as fired, so ProcessIncomingEvent will not also play the empty effect
                // for this event.
                Vector3 effectPosition = GetTargetLocation(action.target.center, target);
                FireTargetedEffectsEvent(executingEvent, target, effectPosition, true);
                // Counted even when every property was skipped (for example, because the target is
                // not owned here), since the target was still selected.
                allHitTargets.Add(target);
            }
            // Targets are gathered anew for each matching modifier and returned to the pool after
            // its pass. The aura check compares every tracked aura entry, including entries from
            // other modifiers, against this modifier's target list.
            RemoveAuraCheck(targets);
            targets.ReturnToPool();
        }
        if (!found)
        {
            GLog.LogErrorFormat(GLogCategory.ABILITY, "Modifier '{0}' not found for ability {1}", action.modifierName, abilityData.id);
        }
    }
    /// <summary>
    /// For aura abilities, removes each tracked application whose target is missing from the latest
    /// target list, raising OnTargetNotInAura for every removal.
    /// </summary>
    protected virtual void RemoveAuraCheck(PooledList<GameUnit> targets)
    {
        if (HasBehavior(DataDrivenAbilityBehavior.Aura))
        {
            // If any subjects of our aura are not in the targets, they're no longer in our aura and need to be cleared out
            PooledList<Guid> idsToRemove = PooledList<Guid>.Get();
            // Ids are collected first and removed after the loop, because the dictionary cannot
            // change while it is being enumerated.
            foreach (var kv in auraModifiers)
            {
                if (!targets.Contains(kv.Value.target))
                {
                    ProcessIncomingEvent(DataDrivenAbilityEvent.OnTargetNotInAura);
                    RemoveModifierFromTarget(kv.Value.target, kv.Value);
                    idsToRemove.Add(kv.Key);
                }
            }
            for (int index = 0; index < idsToRemove.Count; index++)
            {
                auraModifiers.Remove(idsToRemove[index]);
            }
            idsToRemove.ReturnToPool();
        }
    }
    /// <summary>
    /// Runs only where target.isOwner is true; elsewhere nothing is applied and dmg stays
    /// unchanged. The property's stat selects the path: damage stats become immediate damage, bonus
    /// stats and unlisted stats become persistent modifiers via RPC, and control effects have their
    /// own handlers.
    /// </summary>
    protected virtual void ApplyModifierToUnit(GameUnit target, AppliedPropertyModifierInfo modifierInfo, AbilityDamage dmg)
    {
        if (!target.isOwner)
        {
            return;
        }

        switch (modifierInfo.sourceProperty.type)
        {
            case UnitStatType.STAT_DAMAGE_FIRE:
            case UnitStatType.STAT_DAMAGE_WIND:
            case UnitStatType.STAT_DAMAGE_WATER:
            case UnitStatType.STAT_DAMAGE_EARTH:
            case UnitStatType.STAT_DAMAGE_BASE:
            case UnitStatType.STAT_DAMAGE_ELECTRIC:
            {
                ApplyModifierToTarget_STAT_DAMAGE_X(target, modifierInfo, dmg);
                break;
            }

            case UnitStatType.STATBONUS_DAMAGE_FIRE:
            case UnitStatType.STATBONUS_DAMAGE_WIND:
            case UnitStatType.STATBONUS_DAMAGE_WATER:
            case UnitStatType.STATBONUS_DAMAGE_EARTH:
            case UnitStatType.STATBONUS_DAMAGE_BASE:
            case UnitStatType.STATBONUS_DAMAGE_ELECTRIC:
            {
                ApplyModifierToTarget_STATBONUS_DAMAGE_X(target, modifierInfo);
                break;
            }

            case UnitStatType.Confusion:
            {
                ApplyModifierToTarget_CONFUSION(target, modifierInfo);
                break;
            }

            case UnitStatType.Root:
            {
                ApplyModifierToTarget_ROOT(target, modifierInfo);
                break;
            }

            case UnitStatType.Sleep:
            {
                ApplyModifierToTarget_SLEEP(target, modifierInfo);
                break;
            }

            // As a buff, this stat raises the target's own stun chance. Otherwise the target is
            // stunned outright for the modifier duration minus its resistance.
            case UnitStatType.StunChancePercent:
            {
                if(modifierInfo.sourceProperty.isBuff)
                {
                    ApplyGenericModifier(target, modifierInfo);
                }
                else
                {
                    ApplyModifierToTarget_STUN(target, modifierInfo);
                }
                break;
            }

            case UnitStatType.KnockbackDistance:
            {
                ApplyModifierToTarget_KNOCKBACK_DISTANCE(target, modifierInfo);
                break;
            }

            case UnitStatType.DirectionalImmunity:
            {
                ApplyModifierToTarget_DIRECTIONAL_IMMUNITY(target, modifierInfo);
                break;
            }

            case UnitStatType.KnockbackVelocity:
            {
                // knockback velocity handled in ApplyModifierToTarget_KNOCKBACK_DISTANCE
                break;
            }

            default:
            {
                ApplyGenericModifier(target, modifierInfo);
                break;
            }
        }
    }
    /// <summary>
    /// Sends the property together with the application id. RemoveModifierFromTarget later sends
    /// the same id, so it removes exactly this application.
    /// </summary>
    protected virtual void ApplyGenericModifier(GameUnit target, AppliedPropertyModifierInfo modifierInfo)
    {
        target.RPC(NetRPCMethod.ApplyModifier_GameUnit, modifierInfo.id, modifierInfo.sourceProperty);
    }
    /// <summary>
    /// Removes every aura application, raising OnTargetNotInAura for each one, then empties the
    /// table. OnAbilityActiveExit calls this for aura abilities.
    /// </summary>
    protected virtual void ClearAuraModifiers()
    {
        foreach (var kv in auraModifiers)
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnTargetNotInAura);
            RemoveModifierFromTarget(kv.Value.target, kv.Value as AppliedPropertyModifierInfo);
        }
        auraModifiers.Clear();
    }
    /// <summary>
    /// Owner-only charge. The unit faces the look targeter's first target (or its location), then
    /// picks a destination distance ahead: a sphere cast against the stun layers stops it two radii
    /// past the hit point, snapped to the navmesh; otherwise a navmesh raycast shortens it at the
    /// navmesh hit. A charge controller on the unit is reset, configured and started one frame
    /// later.
    /// </summary>
    protected virtual void DataDrivenAbilityActionChargeMovementHandler(DataDrivenAbilityActionBase baseAction)
    {
        if (!unit.isOwner)
        {
            return;
        }

        DataDrivenAbilityActionChargeMovement action = baseAction as DataDrivenAbilityActionChargeMovement;
        Vector3 lookLocation = Vector3.zero;

        // For Target centers the unit faces the first sorted target. If there is none,
        // lookLocation stays at Vector3.zero.
        switch (action.lookTargeter.center)
        {
            case DataDrivenAbilityTargetLocation.Target:
                PooledList<GameUnit> lookTargets = GetTargets(action.lookTargeter, null);
                if (lookTargets.Count > 0)
                {
                    lookLocation = GetTargetLocation(action.lookTargeter.center, lookTargets[0]);
                }
                lookTargets.ReturnToPool();
                break;
            default:
                lookLocation = GetTargetLocation(action.lookTargeter.center, null);
                break;
        }

        unit.LookAt(lookLocation);
        
        Vector3 dest = mTransform.position + mTransform.forward * action.distance;
        // The same mask is used for the sphere cast here and passed to the controller, so the path
        // check and the controller's stun test agree on which layers stop the charge.
        int mask = LayerMasks.BitShift(action.stunHitLayers.ToArray());
        RaycastHit hit;
        if (Physics.SphereCast(new Ray(unit.center, mTransform.forward), unit.radius, out hit, action.distance, mask))
        {
            // hit stun layer
            dest = World.ClosestPointOnNavmesh(hit.point + mTransform.forward * (unit.radius + unit.radius));
        }
        else
        {
            GraphHitInfo graphHit;
            if (World.RayCastNavmesh(unit.mTransform.position, dest, out graphHit))
            {
                dest = graphHit.point;
            }
        }

        // An existing controller on the unit is reused and reset rather than a second one being
        // added.
        GameUnitChargeAbilityController controller = unit.GetOrAdd<GameUnitChargeAbilityController>();
        controller.Reset();
        controller.targetLocation = dest;
        controller.targetTeam = action.lookTargeter.team;
        controller.stunLayerMask = mask;
        // Hitting a stun layer stuns the charging unit itself for stunDuration, keyed per ability
        // instance. Reaching the destination cancels the ability via RPC and raises
        // OnChargeCancel. Hitting a target cancels only when stopOnHitTarget is set.
        controller.OnHitStunLayer += () =>
        {
            unit.RPC(NetRPCMethod.Stun_GameUnit, $"ChargeStun{this.GetInstanceID()}", action.stunDuration);
            Destroy(controller);
        };
        controller.OnHitTarget += delegate (GameUnit hitUnit)
        {
            FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnChargeHitTargetVfx, hitUnit, mTransform.position, true);
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnChargeHitTargetVfx);
            if (action.stopOnHitTarget)
            {
                unit.RPC(NetRPCMethod.CancelAbility_GameUnit, abilityData.id);
                Destroy(controller);
            }
        };
        controller.OnChargeLocationReached += () =>
        {
            unit.RPC(NetRPCMethod.CancelAbility_GameUnit, abilityData.id);
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnChargeCancel);
            Destroy(controller);
        };
        // Started one frame later, and only if the controller still exists, in case a callback
        // destroyed it in the meantime.
        ThreadedDelegate.ExecuteNextFrame(delegate ()
        {
            if (controller)
            {
                controller.StartCharge();
            }
        });
    }
    /// <summary>
    /// Fixes the area's center once, from the apply action's targeter center at creation time. Then
    /// every tickRate seconds, for the whole duration, it reruns the apply action as if OnTickVfx
    /// were executing, with that point as the only cast point. Origin-centered targeting therefore
    /// stays at the area even if the caster moves. Damage is sent at once and the previous context
    /// restored. The routine is tagged, so cancel and disable stop it.
    /// </summary>
    protected virtual void DataDrivenAbilityActionCreateModifierAreaHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionCreateModifierArea action = baseAction as DataDrivenAbilityActionCreateModifierArea;

        Vector3 vec = GetTargetLocation(action.applyAction.target.center, null);
        Vector3[] castPoints = new Vector3[] { vec };
        ThreadedDelegate.ExecuteTick(action.duration, action.tickRate, delegate ()
        {
            var origincastpoint = getCastPoints;
            var originalEvent = executingEvent;
            executingEvent = DataDrivenAbilityEvent.OnTickVfx;
            getCastPoints = delegate { return castPoints; };
            DataDrivenAbilityActionApplyModifierHandler(action.applyAction);
            SendActivationDamageEvents(DataDrivenAbilityEvent.OnTickVfx);
            executingEvent = originalEvent;
            getCastPoints = origincastpoint;
        }
        , delegateTag);
    }
    /// <summary>
    /// Writes the executing event, the unit's debug name and the action's message to the ability
    /// log category.
    /// </summary>
    protected virtual void DataDrivenAbilityActionDebugLogHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionDebugLog action = baseAction as DataDrivenAbilityActionDebugLog;
        string str = string.Format("AbilityDebugLog: Event: {0} - Unit: '{1}' - Msg: '{2}'", executingEvent, unit.debugName, action.message);
        GLog.Log(GLogCategory.ABILITY, str);
    }
    /// <summary>
    /// Captures the executing event now. After the delay it runs the inner action under that event,
    /// sends the damage the action recorded, and restores whatever event was executing at that
    /// moment. The delay is untagged, so CancelAbility does not stop it.
    /// </summary>
    protected virtual void DataDrivenAbilityActionDelayedActionHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionDelayedAction action = baseAction as DataDrivenAbilityActionDelayedAction;
        DataDrivenAbilityEvent delayedEvent = executingEvent;
        ThreadedDelegate.ExecuteDelayed(action.delay, delegate ()
        {
            ExecuteDelayedAction(delayedEvent, action.action);
        });
    }
    private void ExecuteDelayedAction(DataDrivenAbilityEvent delayedEvent, DataDrivenAbilityActionBase action)
    {
        var originalEvent = executingEvent;
        executingEvent = delayedEvent;
        ProcessAbilityAction(action);
        SendActivationDamageEvents(delayedEvent);
        executingEvent = originalEvent;
    }
    /// <summary>
    /// Queues the inner action until OnAnimationEvent receives a string equal to
    /// animationEventName, or until the timeout passes. When it runs, it uses the event captured
    /// here and sends that event's damage.
    /// </summary>
    protected virtual void DataDrivenAbilityActionDelayedAnimationActionHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionDelayedAnimationAction action = baseAction as DataDrivenAbilityActionDelayedAnimationAction;
        var executedEvent = executingEvent;
        Action actionAction = delegate ()
        {
            var originalEvent = executingEvent;
            executingEvent = executedEvent;
            ProcessAbilityAction(action.action);
            SendActivationDamageEvents(executedEvent);
            executingEvent = originalEvent;
        };

        // The queue is created on the first wait; OnAnimationEvent returns it to the pool once it
        // is empty.
        if (waitingAnimEvents == null)
        {
            waitingAnimEvents = PooledList<AnimationDelayAction>.Get(5);
        }
        
        AnimationDelayAction item = GenericObjectPool<AnimationDelayAction>.Get();
        item.action = actionAction;
        item.key = action.animationEventName;
        item.timeout = Time.time + action.timeout;
        item.sourceAction = baseAction;
        waitingAnimEvents.Add(item);
    }
    /// <summary>
    /// Owner-only dodge, skipped while the unit cannot move.
    /// </summary>
    protected virtual void DataDrivenAbilityActionDodgeUnitHandler(DataDrivenAbilityActionBase baseAction)
    {
        if (!unit.isOwner)
        {
            return;
        }

        DataDrivenAbilityActionDodgeUnit action = baseAction as DataDrivenAbilityActionDodgeUnit;

        if (unit.canMove)
        {
            unit.RPC(NetRPCMethod.Dodge_GameUnit, action.direction, action.distance, action.speed);
        }
    }
    /// <summary>
    /// Turns the unit toward the look targeter every update until duration has passed. The loop
    /// delegate returns false to stop, so the unit is turned one last time on the update that
    /// passes the timeout.
    /// </summary>
    protected virtual void DataDrivenAbilityActionLookAtHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionLookAt action = baseAction as DataDrivenAbilityActionLookAt;
        float timeoutTime = Time.time + action.duration;
        ThreadedDelegate.ExecuteUpdateLoop(delegate ()
        {
            var location = Vector3.zero;
            switch (action.lookTargeter.center)
            {
                case DataDrivenAbilityTargetLocation.Target:
                    PooledList<GameUnit> targets = GetTargets(action.lookTargeter, null);
                    if (targets.Count > 0)
                    {
                        location = GetTargetLocation(action.lookTargeter.center, targets[0]);
                    }
                    targets.ReturnToPool();
                    break;
                default:
                    location = GetTargetLocation(action.lookTargeter.center, null);
                    break;
            }

            unit.LookAt(location);
            // The strict comparison means a zero duration still turns the unit at least once.
            if (Time.time > timeoutTime)
            {
                return false;
            }
            return true;
        }
        );
    }
    /// <summary>
    /// Uses the lock string from the action data, so only a RemoveMovementLock action naming the
    /// same string releases it.
    /// </summary>
    public void DataDrivenAbilityActionAddMovementLockHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionAddMovementLock action = baseAction as DataDrivenAbilityActionAddMovementLock;
        unit.LockMovement(action.lockString);
    }
    public void DataDrivenAbilityActionRemoveMovementLockHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionRemoveMovementLock action = baseAction as DataDrivenAbilityActionRemoveMovementLock;
        unit.UnlockMovement(action.lockString);
    }
    /// <summary>
    /// For every property of each modifier with the matching name, sends a removal by stat type to
    /// each target. Targets are gathered anew for every property.
    /// </summary>
    protected virtual void DataDrivenAbilityActionRemoveModifierHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionRemoveModifier action = baseAction as DataDrivenAbilityActionRemoveModifier;

        // Get the modifier
        for (int index = 0; index < abilityData.modifiers.Count; index++)
        {
            DataDrivenAbilityModifier modifier = abilityData.modifiers[index];
            if (modifier.name != action.modifierName)
            {
                continue;
            }

            // Remove each property of the modifier
            for (int modIndex = 0; modIndex < modifier.properties.Count; modIndex++)
            {
                DataDrivenAbilityModifierProperty property = modifier.properties[modIndex];

                // Get the targets of the modifier
                PooledList<GameUnit> targets = GetTargets(action.target, null);
                // Go through each target and remove the modifier.
                for (int targetIndex = 0; targetIndex < targets.Count; targetIndex++)
                {
                    GameUnit target = targets[targetIndex];
                    // Only the stat type is sent, not an application id. Entries in auraModifiers
                    // and their pending removal or tick routines are left as they are.
                    target.RPC(NetRPCMethod.RemoveModifierByType_GameUnit, property.type);
                }
                targets.ReturnToPool();
            }
        }
    }
    /// <summary>
    /// Sends the removal by application id, cancels that application's pending removal and tick so
    /// neither runs later, then raises OnModifierConclusion with effects at the target. It is
    /// called by the timed removal itself, by a tick on a dead target, and by aura cleanup.
    /// </summary>
    protected virtual void RemoveModifierFromTarget(GameUnit target, AppliedPropertyModifierInfo property)
    {
        target.RPC(NetRPCMethod.RemoveModifier_GameUnit, property.id);

        if (property.removeRoutine != null)
        {
            property.removeRoutine.Cancel();
        }
        if (property.tickRoutine != null)
        {
            property.tickRoutine.Cancel();
        }
        FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnModifierConclusion, target, target.mTransform.position, true);
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnModifierConclusion);
    }
    /// <summary>
    /// Spawns every effect's sequence at targets, staggered by vfxDelay, until each effect reaches
    /// minVfxEventCount spawns. It cycles through the targets and gives each at most
    /// maxTargetHitCount counted hits; a spawn whose roll falls below rehitChance does not count,
    /// so that target can receive more. Spawns still missing fall back to cast points. Example: 2
    /// targets, one hit each, minimum 4, no rehit gives one spawn per target, then two at cast
    /// points.
    /// </summary>
    protected virtual void DataDrivenAbilityActionSetTargetsHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionSetTargets action = baseAction as DataDrivenAbilityActionSetTargets;
        PooledList<GameUnit> targets = GetTargets(action.targeter, null);

        var originalEvent = executingEvent;

        float rehitChance = action.targeter.GetPerkRehitChance(unit.playerUnitData?.perkUpgrades);
        if (action.fireVfxEvent)
        {
            // The delay keeps growing across all effects, so the second effect's spawns follow
            // after the last spawn of the first.
            float currentDelay = 0;
            for (int i = 0; i < visualEffects.Count; i++)
            {
                int spawnCount = 0;
                VisualEffects fx = visualEffects[i];
                // Hit counts restart for each effect, so every effect gets its own budget per
                // target.
                int[] targetCounts = new int[targets.Count];
                if (spawnCount < action.minVfxEventCount)
                {
                    if (action.maxTargetHitCount > 0 && targets.Count > 0)
                    {
                        // Starts at 1 only to enter the loop. Each pass recomputes it as the hit
                        // budget left across all targets, and the loop stops when that reaches 0.
                        int targetHits = 1;
                        while (targetHits > 0 && spawnCount < action.minVfxEventCount)
                        {
                            targetHits = 0;
                            for (int t = 0; t < targets.Count; t++)
                            {
                                if (targetCounts[t] < action.maxTargetHitCount && spawnCount < action.minVfxEventCount)
                                {
                                    Transform target = targets[t].mTransform;
                                    Vector3 castPosition = target.position;
                                    // The position is read now, when the spawn is scheduled, while
                                    // the target's transform is passed as a live reference.
                                    ThreadedDelegate.ExecuteDelayed(currentDelay, delegate () { fx.ExecuteSequence(mGameObject, originalEvent, castPosition, mTransform, target); });
                                    if (UnityEngine.Random.value >= rehitChance)
                                    {
                                        targetCounts[t]++;
                                    }
                                    spawnCount++;
                                    currentDelay += action.vfxDelay;
                                }
                                targetHits += (action.maxTargetHitCount - targetCounts[t]);
                            }
                        }
                    }
                    int uncastedTargets = action.minVfxEventCount - spawnCount;
                    if (uncastedTargets > 0)
                    {
                        // Didn't have enough targets, let's just go with the ability origin location first increment by the projectile velocity
                        Vector3[] points = getCastPoints == null ? new Vector3[] { mTransform.position } : getCastPoints();
                        for (int c = 0; c < uncastedTargets; c++)
                        {
                            // Spawns beyond the number of available cast points pass a null
                            // position to the effect.
                            Vector3? castPoint = null;
                            if (points.Length > c)
                            {
                                castPoint = points[c];
                            }
                            ThreadedDelegate.ExecuteDelayed(currentDelay, delegate () { fx.ExecuteSequence(mGameObject, originalEvent, castPoint, mTransform); });
                            currentDelay += action.vfxDelay;
                        }
                    }
                }
            }
            // Marks the executing event as fired, so ProcessIncomingEvent does not also play the
            // empty effect. This only happens when fireVfxEvent is set.
            firedEvents.Add(originalEvent);
        }

        targets.ReturnToPool();
    }
    /// <summary>
    /// Owner-only. Spawns unitCount units for the caster's player at the caster's level, each at a
    /// random point spawnRadius away from the spawn center and snapped to the navmesh, passing the
    /// enabled ability list as spawn arguments.
    /// </summary>
    protected virtual void DataDrivenAbilityActionSpawnUnitHandler(DataDrivenAbilityActionBase baseAction)
    {
        if (!unit.isOwner)
        {
            return;
        }

        DataDrivenAbilityActionSpawnUnit action = baseAction as DataDrivenAbilityActionSpawnUnit;

        Vector3 pos = GetTargetLocation(action.spawnCenter, null);
        for (int i = 0; i < action.unitCount; i++)
        {
            // onUnitSphere gives a point exactly spawnRadius away in a random 3D direction; the
            // navmesh snap brings it back to walkable ground.
            Vector3 spawnPos = pos + UnityEngine.Random.onUnitSphere * action.spawnRadius;
            spawnPos = World.ClosestPointOnNavmesh(spawnPos);
            object[] objects = new object[action.enabledAbilities.Count];
            for (int ab = 0; ab < action.enabledAbilities.Count; ab++)
            {
                objects[ab] = action.enabledAbilities[ab];
            }

            GameUnit spawnedUnit = AssetLoader.SpawnUnit(unit.owningPlayer.playerId, action.unitID, spawnPos, unit.level, 0, null, objects);
            // With a positive duration, each spawned unit is killed by RPC after it. The kill is
            // cancelled if the unit dies first, so it is not killed twice.
            if (action.duration > 0)
            {
                var destroyAction = ThreadedDelegate.ExecuteDelayed(action.duration, delegate ()
                {
                    spawnedUnit.RPC(NetRPCMethod.Die_GameUnit, spawnedUnit.id);
                });
                spawnedUnit.OnUnitDied.AddListener(delegate(GameUnit u)
                {
                    destroyAction.Cancel();
                });
            }
        }
    }
    /// <summary>
    /// After delay, makes the target ability secondary and the swap ability primary.
    /// ResetCooldown(1) leaves the target ability 1 second of cooldown. With a positive duration,
    /// the roles are later swapped back, the swap ability is cancelled, and its remaining cooldown
    /// becomes 1 minus the target ability's cooldown, clamped to 0: with a 5-second target cooldown
    /// it is ready at once, with 0.5 seconds it waits 0.5.
    /// </summary>
    protected virtual void DataDrivenAbilityActionSwapAbilityHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionSwapAbility action = baseAction as DataDrivenAbilityActionSwapAbility;

        // Both abilities are found by id among this unit's abilities; if either is missing,
        // nothing is scheduled.
        GameUnitDataDrivenAbility targetAbility = unit.abilities.Find(q => q.abilityData.id == action.targetAbilityId);
        GameUnitDataDrivenAbility swapAbility = unit.abilities.Find(q => q.abilityData.id == action.swapAbilityId);

        if (swapAbility == null || targetAbility == null)
        {
            return;
        }

        ThreadedDelegate.ExecuteDelayed(action.delay, delegate ()
        {
            if (unit)
            {
                targetAbility.ResetCooldown(1f);

                targetAbility.isSecondaryAbility = true;
                swapAbility.isSecondaryAbility = false;
                if (action.duration > 0)
                {
                    ThreadedDelegate.ExecuteDelayed(action.duration, delegate ()
                    {
                        if (unit)
                        {
                            unit.RPC(NetRPCMethod.CancelAbility_GameUnit, swapAbility.abilityData.id);
                            targetAbility.isSecondaryAbility = false;
                            swapAbility.isSecondaryAbility = true;
                            swapAbility.ResetCooldown(-targetAbility.cooldown + 1f);
                        }
                    });
                }
            }
        });
    }
    /// <summary>
    /// After delay, loads the skin prefab, instantiates it under this object, makes sure it has an
    /// AnimationEventForwarder, and hands it to the unit. After duration the unit is given null to
    /// swap back. Each step first checks that the unit still exists.
    /// </summary>
    protected virtual void DataDrivenAbilityActionSwapSkinHandler(DataDrivenAbilityActionBase baseAction)
    {
        DataDrivenAbilityActionSwapSkin action = baseAction as DataDrivenAbilityActionSwapSkin;
        ThreadedDelegate.ExecuteDelayed(action.delay, delegate ()
        {
            if (unit)
            {
                GameObject skin = AssetLoader.LoadUnitSkin(unit.data.id, action.skinId);
                GameObject skinInst = Recycler.Instantiate(skin, transform.position, transform.rotation);
                skinInst.transform.SetParent(transform);
                skinInst.GetOrAdd<AnimationEventForwarder>();
                unit.SwapSkin(skinInst);

                ThreadedDelegate.ExecuteDelayed(action.duration, delegate ()
                {
                    if (unit)
                    {
                        unit.SwapSkin(null);
                    }
                });
            }
        });
    }
    /// <summary>
    /// Owner-only. With targets, schedules one teleport per target, durationPerTarget apart, moving
    /// either the caster or that target to the targeter's center resolved for the target. With
    /// returnToPosition, the moved unit is sent back to the position recorded here after the last
    /// teleport. Without targets but with a Projectile center and a running projectile, the caster
    /// jumps to the projectile object.
    /// </summary>
    protected virtual void DataDrivenAbilityActionTeleportUnitHandler(DataDrivenAbilityActionBase baseAction)
    {
        if (!unit.isOwner)
        {
            return;
        }

        DataDrivenAbilityActionTeleportUnit action = baseAction as DataDrivenAbilityActionTeleportUnit;
        PooledList<GameUnit> targets = GetTargets(action.targeter, null);

        // Positions are recorded when the action starts, before any teleport runs, so the return
        // goes to where each unit stood at that moment.
        Dictionary<GameUnit, Vector3> originalPositions = new Dictionary<GameUnit, Vector3>
        {
            { unit, unit.mTransform.position }
        };

        float rehitChance = action.targeter.GetPerkRehitChance(unit.playerUnitData?.perkUpgrades);
        if (targets.Count > 0)
        {
            int currentTargetCount = 0;
            int maxTargetCount = targets.Count;
            int targetCount = targets.Count;
            // Teleport to targets first
            for (int i = 0; i < targets.Count; i++)
            {
                abilityWaitStartTime = Time.time;
                GameUnit target = targets[i];
                originalPositions.AddOrUpdate(target, target.mTransform.position);

                // The loop index is copied so each delayed call sees its own value.
                int index = i;
                GameUnit targetUnit = null;
                abilityWaitStartTime = Time.time;
                switch (action.targetToTeleport)
                {
                    case DataDrivenAbilityTargetLocation.Self:
                        targetUnit = unit;
                        break;
                    case DataDrivenAbilityTargetLocation.Target:
                        targetUnit = target;
                        break;
                    // Any other teleport subject logs a warning and ends the action.
                    default:
                        GLog.LogWarningFormat(GLogCategory.ABILITY, "Cannot teleport {0}", action.targetToTeleport);
                        return;
                }
                Vector3 targetLocation = GetTargetLocation(action.targeter.center, target);
                // Teleports are spaced by position in the list: 3 targets with 0.2 seconds run at
                // 0, 0.2 and 0.4 seconds.
                ThreadedDelegate.ExecuteDelayed((i) * action.durationPerTarget, delegate ()
                {
                    targetUnit.RPC(NetRPCMethod.Teleport_GameUnit, targetLocation);
                    // targetCount is read when the delayed call runs, so rehit appends made later
                    // in the loop move the return to the final entry.
                    if (action.returnToPosition && index == targetCount - 1)
                    {
                        ThreadedDelegate.ExecuteDelayed(action.durationPerTarget, delegate ()
                        {
                            targetUnit.RPC(NetRPCMethod.Teleport_GameUnit, originalPositions[targetUnit]);
                        });
                    }
                });

                // A successful rehit roll appends the same target to the list being iterated, so
                // the loop reaches it again. currentTargetCount limits the number of appends to
                // the original target count.
                if (currentTargetCount < maxTargetCount)
                {
                    if (UnityEngine.Random.value <= rehitChance)
                    {
                        targets.Add(target);
                        targetCount = targets.Count;
                        currentTargetCount++;
                    }
                }
            }
        }
        else if (action.targeter.center == DataDrivenAbilityTargetLocation.Projectile && executingProjectile != null)
        {
            // Projectile mode moves the caster onto the projectile's spawned object rather than
            // its impact position.
            unit.RPC(NetRPCMethod.Teleport_GameUnit, executingProjectile.spawnedObject.transform.position);
            if (action.returnToPosition)
            {
                ThreadedDelegate.ExecuteDelayed(action.durationPerTarget, delegate ()
                {
                    unit.RPC(NetRPCMethod.Teleport_GameUnit, originalPositions[unit]);
                });
            }
        }
        targets.ReturnToPool();
    }
    #endregion Data_Actions

    //#####################
    // (WIP) Runtime Values
    //#####################

    // Expected Damage 
    #region Runtime_Values

    public float remainingCooldown
    {
        // Perk-adjusted cooldown minus the time since lastCast, never below 0: an 8-second
        // cooldown cast 3 seconds ago leaves 5.
        get
        {
            float cd = abilityData.GetPerkCooldown(unit.playerUnitData?.perkUpgrades);
            return Mathf.Max(lastCast + cd - Time.time, 0f);
        }
    }

    // <summary>
    // The cooldown at time of being queried
    // </summary>
    public float cooldown
    {
        // Recomputed on every read, so a perk change alters the cooldown of a cast already in
        // progress.
        get
        {
            return abilityData.GetPerkCooldown(unit.playerUnitData?.perkUpgrades);
        }
    }
    #endregion Runtime_Values

    //#####################
    // (WIP) Runtime Actions
    //#####################
    #region Runtime_Actions

    protected virtual void SetupStateMachine()
    {
        // Called from OnEnable. It takes a fresh partner list on every enable, because OnDisable
        // returns it, but builds the state machine only once per component. The initial state is
        // -1 cast to AbilityState, which matches no member, so the first ChangeState in SetData is
        // never to the current state.
        synergyEligibleUnits = PooledList<GameUnit>.Get();

        // Setup State Machines
        if (stateMachine == null)
        {
            stateMachine = new StateMachine<AbilityState>((AbilityState)(-1), (x, y) => x == y, x => (int)x);
            // Besides the per-state callbacks, movement is locked on entering CASTING and ACTIVE
            // and unlocked only on the CASTING or ACTIVE to NOT_READY transitions. The unit's
            // animation state is switched on entering CASTING and reset to idle or move on those
            // same transitions. Synergy partners are dropped on entering NOT_READY, on leaving
            // CASTING, and on both transitions to NOT_READY.
            stateMachine
            // 1. State Callbacks

            // Not Ready
            .AddStateEnterAction(AbilityState.NOT_READY, OnAbilityNotReadyEnter)
            .AddStateEnterAction(AbilityState.NOT_READY, this.FireSynergyIneligible)
            // Starting
            .AddStateEnterAction(AbilityState.STARTING, OnAbilityStartingEnter)
            // Casting
            .AddStateEnterAction(AbilityState.CASTING, OnAbilityCastingEnter)
            // Active
            .AddStateEnterAction(AbilityState.ACTIVE, OnAbilityActiveEnter)
            // Ready
            .AddStateEnterAction(AbilityState.READY, OnAbilityReadyEnter)

            // 2. State Update Actions
            // Not Ready
            .AddStateUpdateAction(AbilityState.NOT_READY, OnAbilityNotReadyUpdate)
            // Starting
            .AddStateUpdateAction(AbilityState.STARTING, OnAbilityStartingUpdate)
            // Casting
            .AddStateUpdateAction(AbilityState.CASTING, OnAbilityCastingUpdate)
            // Active
            .AddStateUpdateAction(AbilityState.ACTIVE, OnAbilityActiveUpdate)
            // Ready
            .AddStateUpdateAction(AbilityState.READY, OnAbilityReadyUpdate)

            // 3. State Exit Actions
            // Not Ready
            .AddStateExitAction(AbilityState.NOT_READY, OnAbilityNotReadyExit)
            // Starting
            .AddStateExitAction(AbilityState.STARTING, OnAbilityStartingExit)
            // Casting
            .AddStateExitAction(AbilityState.CASTING, OnAbilityCastingExit)
            .AddStateExitAction(AbilityState.CASTING, this.FireSynergyIneligible)
            // Active
            .AddStateExitAction(AbilityState.ACTIVE, OnAbilityActiveExit)
            // Ready
            .AddStateExitAction(AbilityState.READY, OnAbilityReadyExit)

            // 4. State Transition Actions
            // Casting -> Active
            .AddStateTransition(AbilityState.CASTING, AbilityState.ACTIVE, OnAbilityCastingSuccess)
            // Casting -> Not Ready
            .AddStateTransition(AbilityState.CASTING, AbilityState.NOT_READY, OnAbilityCastingInterrupted)

            .AddStateEnterAction(AbilityState.CASTING, LockMovement)
            .AddStateEnterAction(AbilityState.ACTIVE, LockMovement)

            .AddStateEnterAction(AbilityState.CASTING, SetUnitStateAbility)
            .AddStateTransition(AbilityState.CASTING, AbilityState.NOT_READY, UnlockMovement)
            .AddStateTransition(AbilityState.ACTIVE, AbilityState.NOT_READY, UnlockMovement)

            .AddStateTransition(AbilityState.CASTING, AbilityState.NOT_READY, SetUnitStateIdle)
            .AddStateTransition(AbilityState.ACTIVE, AbilityState.NOT_READY, SetUnitStateIdle)

            .AddStateTransition(AbilityState.CASTING, AbilityState.NOT_READY, FireSynergyIneligible)
            .AddStateTransition(AbilityState.ACTIVE, AbilityState.NOT_READY, FireSynergyIneligible);

            // Verbose messages are discarded, and exceptions reported by the state machine go to
            // the ability log category.
            stateMachine.OnVerboseLog(delegate (object m) { });
            stateMachine.OnException(e => GLog.LogException(GLogCategory.ABILITY, e));
        }
        stateMachine.ClearQueue();
    }
    /// <summary>
    /// behaviors is a bit flag set. If the argument combines several flags, this is true when any
    /// one of them is set.
    /// </summary>
    public virtual bool HasBehavior(DataDrivenAbilityBehavior behavior)
    {
        return (abilityData.behaviors & behavior) != 0;
    }
    /// <summary>
    /// Requests a cast. On the owner it refuses in NOT_READY, STARTING and CASTING, and moves to
    /// NOT_READY if the readiness checks now fail. Non-owners skip those checks and go to STARTING
    /// from any state except ACTIVE, so remote copies follow the owner's casts. In ACTIVE a toggle
    /// ability is switched off instead; ACTIVE returns false either way.
    /// </summary>
    public virtual bool StartAbility()
    {
        switch (stateMachine.currentState)
        {
            case AbilityState.NOT_READY:
            case AbilityState.STARTING:
            case AbilityState.CASTING:
            {
                if(unit.isOwner)
                {
                    return false;
                }
            }
            break;
            case AbilityState.ACTIVE:
            {
                if (HasBehavior(DataDrivenAbilityBehavior.ToggleWhenActive))
                {
                    ProcessIncomingEvent(DataDrivenAbilityEvent.OnToggleOff);
                    stateMachine.ChangeState(AbilityState.NOT_READY);
                }
            }
            return false;
        }

        if (unit.isOwner)
        {
            // isStarting lets an empty magazine restart its refill delay and raise
            // FireAttemptOnEmpty, which readiness checks made every frame do not do.
            if(!CanAbilityGotoReady(isStarting: true))
            {
                stateMachine.ChangeState(AbilityState.NOT_READY);
                return false;
            }
            else
            {
                synergyTriggered = false;
            }
        }

        stateMachine.ChangeState(AbilityState.STARTING);
        return true;
    }
    /// <summary>
    /// OnAbilityStart clears resetOnUse tracking and pending damage before the callbacks run.
    /// lastCast is set afterwards, which starts the cooldown.
    /// </summary>
    protected virtual void OnAbilityStartingEnter()
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnAbilityStart);
        lastCast = Time.time;
    }
    protected virtual void OnAbilityStartingUpdate()
    {
        // STARTING lasts a single state machine update.
        stateMachine.ChangeState(AbilityState.CASTING);
    }
    protected virtual void OnAbilityStartingExit()
    {
    }
    /// <summary>
    /// For channeled abilities, ChargeDelayRandomness shifts the start time by up to that many
    /// seconds in either direction: with 0.2 and a cast time of 1, the channel finishes between 0.8
    /// and 1.2 seconds after entry.
    /// </summary>
    protected virtual void OnAbilityCastingEnter()
    {
        if (HasBehavior(DataDrivenAbilityBehavior.RequiresCast))
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnChannelBegin);
            abilityWaitStartTime = Time.time;
            float minimumCastTime = GetSpecialData(DataDrivenAbilitySpecialDataType.ChargeDelayRandomness);
            if (minimumCastTime != 0)
            {
                abilityWaitStartTime += UnityEngine.Random.Range(-minimumCastTime, minimumCastTime);
            }
        }
        synergyTriggered = false;
    }
    /// <summary>
    /// Abilities without RequiresCast go straight to ACTIVE. Channeled ones drop to NOT_READY when
    /// stunned, and when CastTime has elapsed they raise OnChannelFinish and go ACTIVE. Synergy
    /// abilities first try to activate partners and raise the triggered or not-triggered event, but
    /// go ACTIVE in both cases. While a synergy channel runs, it scans for partners every update.
    /// </summary>
    protected virtual void OnAbilityCastingUpdate()
    {
        if (HasBehavior(DataDrivenAbilityBehavior.RequiresCast))
        {
            if (unit.isStunned)
            {
                stateMachine.ChangeState(AbilityState.NOT_READY);
                return;
            }

            float castDuration = GetSpecialData(DataDrivenAbilitySpecialDataType.CastTime);
            if (abilityWaitStartTime + castDuration <= Time.time)
            {
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnChannelFinish);
                if (isSynergyAbility)
                {
                    ActivateRemoteSynergies();
                    if (synergyTriggered)
                    {
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyTriggered);
                        stateMachine.ChangeState(AbilityState.ACTIVE);
                    }
                    else
                    {
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyNotTriggered);
                        stateMachine.ChangeState(AbilityState.ACTIVE);
                    }
                }
                else
                {
                    stateMachine.ChangeState(AbilityState.ACTIVE);
                }
            }
            else if (isSynergyAbility)
            {
                CheckNearbySynergyUnits();
            }
        }
        else
        {
            stateMachine.ChangeState(AbilityState.ACTIVE);
        }
    }
    /// <summary>
    /// For channeled abilities, OnChannelCanceled is raised on every exit from CASTING, including
    /// the move into ACTIVE.
    /// </summary>
    protected virtual void OnAbilityCastingExit()
    {
        synergyTriggered = false;
        if (HasBehavior(DataDrivenAbilityBehavior.RequiresCast))
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnChannelCanceled);
        }
    }
    /// <summary>
    /// OnSynergySuccess lets HandleEvent call SetUnitStateAbility. For synergy abilities that call
    /// returns early unless OnSynergyApproved or OnSynergySuccess is executing.
    /// </summary>
    protected virtual void OnAbilityCastingSuccess()
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergySuccess);
    }
    protected virtual void OnAbilityCastingInterrupted()
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnChannelInterrupted);
    }
    /// <summary>
    /// ChannelingRandomness shifts the active timer in the same way as the cast timer.
    /// ChargesCurrentStacks raises OnChargesGained StacksAddedPerCast times (at least once), spaced
    /// StacksToAddDelay apart: 3 stacks with 0.5 seconds raise events at 0, 0.5 and 1.0 seconds. A
    /// positive TickRate raises OnTick every TickRate seconds for ActiveDuration. Overheat and
    /// magazine use are charged last.
    /// </summary>
    protected virtual void OnAbilityActiveEnter()
    {
        abilityWaitStartTime = Time.time;
        float minimumCastTime = GetSpecialData(DataDrivenAbilitySpecialDataType.ChannelingRandomness);
        if(minimumCastTime != 0)
        {
            abilityWaitStartTime += UnityEngine.Random.Range(-minimumCastTime, minimumCastTime);
        }

        allHitTargets.Clear();
        if (HasBehavior(DataDrivenAbilityBehavior.ToggleWhenActive))
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnToggleOn);
        }

        if (HasBehavior(DataDrivenAbilityBehavior.ChargesCurrentStacks))
        {
            int stackCount = Mathf.Max((int)GetSpecialData(DataDrivenAbilitySpecialDataType.StacksAddedPerCast), 1);
            float stackDelay = GetSpecialData(DataDrivenAbilitySpecialDataType.StacksToAddDelay);
            for (int countIndex = 0; countIndex < stackCount; countIndex++)
            {
                if (countIndex > 0)
                {
                    ThreadedDelegate.ExecuteDelayed(countIndex * stackDelay, delegate
                    {
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnChargesGained);
                    }, delegateTag);
                }
                else
                {
                    ProcessIncomingEvent(DataDrivenAbilityEvent.OnChargesGained);
                }
            }
        }

        float tickRate = GetSpecialData(DataDrivenAbilitySpecialDataType.TickRate);
        if (tickRate > 0)
        {
            float tickDuration = GetSpecialData(DataDrivenAbilitySpecialDataType.ActiveDuration);
            ThreadedDelegate.ExecuteTick(tickDuration, tickRate, delegate ()
            {
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnTick);
            }, delegateTag);
        }

        UpdateSpecialBehaviors();
    }

    /// <summary>
    /// AbilityIsAttack leaves after one update. Toggles stay until StartAbility toggles them off.
    /// Auras with ToggleWhenTooFar stay while IsEligible holds. Everything else stays for
    /// ActiveDuration, measured from abilityWaitStartTime.
    /// </summary>
    protected virtual void OnAbilityActiveUpdate()
    {
        bool advanceToNotReadyState = true;
        if (!HasBehavior(DataDrivenAbilityBehavior.AbilityIsAttack))
        {
            if (!HasBehavior(DataDrivenAbilityBehavior.ToggleWhenActive))
            {
                bool isAura = HasBehavior(DataDrivenAbilityBehavior.Aura);
                bool shouldToggleWhenTooFar = HasBehavior(DataDrivenAbilityBehavior.ToggleWhenTooFar);

                if (!isAura || (isAura && !shouldToggleWhenTooFar))
                {
                    float duration = GetSpecialData(DataDrivenAbilitySpecialDataType.ActiveDuration);
                    advanceToNotReadyState = (abilityWaitStartTime + duration <= Time.time);
                }
                else
                {
                    if (!IsEligible())
                    {
                        advanceToNotReadyState = true;
                    }
                    else
                    {
                        advanceToNotReadyState = false;
                    }
                }
            }
            else
            {
                advanceToNotReadyState = false;
            }
        }

        if (advanceToNotReadyState)
        {
            stateMachine.ChangeState(AbilityState.NOT_READY);
        }
        else if (HasBehavior(DataDrivenAbilityBehavior.Aura) && Time.renderedFrameCount % 30 == 0)
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnAuraTick);
        }
    }
    /// <summary>
    /// Aura applications are cleared on every exit from ACTIVE. OnAbilityNoTargetsHit is raised
    /// when no modifier reached a target during the whole phase.
    /// </summary>
    protected virtual void OnAbilityActiveExit()
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnChannelEnd);
        if(HasBehavior(DataDrivenAbilityBehavior.Aura))
        {
            ClearAuraModifiers();
        }
        if(allHitTargets.Count == 0)
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnAbilityNoTargetsHit);
        }
        allHitTargets.Clear();
    }
    protected virtual void OnAbilityNotReadyEnter()
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnReloadPlay);
    }
    /// <summary>
    /// A dead unit stays in NOT_READY. Otherwise OnReloadEnd is raised just before the change to
    /// READY.
    /// </summary>
    protected virtual void OnAbilityNotReadyUpdate()
    {
        if(!unit.isAlive)
        {
            return;
        }

        if (CanAbilityGotoReady())
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnReloadEnd);
            stateMachine.ChangeState(AbilityState.READY);
        }
    }
    protected virtual void OnAbilityNotReadyExit()
    {

    }
    protected virtual void OnAbilityReadyEnter()
    {
    }

    /// <summary>
    /// Readiness is checked again every update, so a cooldown reset, an overheat, a change in
    /// eligibility, or (with BlockedByRoot) a movement lock drops the ability back to NOT_READY.
    /// </summary>
    protected virtual void OnAbilityReadyUpdate()
    {
        if (HasBehavior(DataDrivenAbilityBehavior.BlockedByRoot) && unit.movementLocked)
        {
            stateMachine.ChangeState(AbilityState.NOT_READY);
            return;
        }

        if (!CanAbilityGotoReady())
        {
            stateMachine.ChangeState(AbilityState.NOT_READY);
            return;
        }

        if (HasBehavior(DataDrivenAbilityBehavior.AutomaticCast))
        {
            stateMachine.ChangeState(AbilityState.STARTING);
        }
    }
    protected virtual void OnAbilityReadyExit()
    {
    }

    /// <summary>
    /// Abilities with the MovementLockedException behavior neither take nor release this lock, so
    /// the unit can move while they cast.
    /// </summary>
    protected virtual void LockMovement()
    {
        if (!HasBehavior(DataDrivenAbilityBehavior.MovementLockedException))
        {
            unit.LockMovement(mLockMovementString);
        }
    }
    protected virtual void UnlockMovement()
    {
        if (!HasBehavior(DataDrivenAbilityBehavior.MovementLockedException))
        {
            unit.UnlockMovement(mLockMovementString);
        }
    }
    /// <summary>
    /// Switches the unit's animation to the ability's unit action. Synergy abilities do so only
    /// while an approval or success event is executing. Abilities with any DodgeUnit callback skip
    /// it. Secondary abilities set the ability index without switching the unit into the ability
    /// state.
    /// </summary>
    protected virtual void SetUnitStateAbility()
    {
        if (isSynergyAbility && executingEvent != DataDrivenAbilityEvent.OnSynergyApproved && executingEvent != DataDrivenAbilityEvent.OnSynergySuccess)
        {
            return;
        }
        if (abilityData.unitAction != DataDrivenAbilityUnitAction.None)
        {
            bool show = true;
            for (int index = 0; index < abilityData.callbacks.Count; index++)
            {
                if (abilityData.callbacks[index].callback is DataDrivenAbilityActionDodgeUnit)
                {
                    show = false;
                    break;
                }
            }

            if(show)
            {
                unit.SwitchAbilityIndex((int)abilityData.unitAction);
                if (!isSecondaryAbility)
                {
                    unit.SwitchState(GameUnitState.ability);
                }
            }
        }
    }
    /// <summary>
    /// The ability index is cleared only if this ability's action is still the one playing, so an
    /// ability that took over is not interrupted. The unit then returns to move or idle. Skipped
    /// after a synergy pairing.
    /// </summary>
    protected virtual void SetUnitStateIdle()
    {
        if(synergyTriggered)
        {
            return;
        }

        if (abilityData.unitAction != DataDrivenAbilityUnitAction.None)
        {
            if (unit.UnitActiveAbilityMachine.currentState == (int)abilityData.unitAction)
            {
                unit.SwitchAbilityIndex(int.MinValue);
            }
            GameUnitState state = unit.isMoving ? GameUnitState.move : GameUnitState.idle;
            unit.SwitchState(state);
        }
    }
    /// <summary>
    /// Fires the animator's Revive trigger, but only for a live unit that has an animator and only
    /// for abilities with a unit action.
    /// </summary>
    protected virtual void SetUnitStateCanceledAbility()
    {
        if (synergyTriggered)
        {
            return;
        }

        if (abilityData.unitAction != DataDrivenAbilityUnitAction.None && unit.mAnimator && unit.isAlive)
        {
            unit.mAnimator.SetTrigger(StateAnimator.Revive);
        }
    }
    /// <summary>
    /// Raises OnSynergyLostTarget for every remembered partner, as a targeted effect and as an
    /// event, then forgets them all.
    /// </summary>
    protected virtual void FireSynergyIneligible()
    {
        foreach (var unit in synergyEligibleUnits)
        {
            FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSynergyLostTarget, unit, mTransform.position, true);
            this.ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyLostTarget);
        }
        synergyEligibleUnits.Clear();
    }
    /// <summary>
    /// While not yet triggered, gathers allies within the global synergy radius whose synergy
    /// ability is outside NOT_READY, and announces each newly found one. Remembered partners
    /// missing from this scan are then dropped with a single OnSynergyLostTarget event.
    /// </summary>
    protected virtual void CheckNearbySynergyUnits()
    {
        PooledList<GameUnit> targets = PooledList<GameUnit>.Get();
        // Once triggered, the list stays empty, so the loop below drops every remembered partner.
        if (!synergyTriggered)
        {
            targets.ReturnToPool();
            targets = GameUnit.GetTargetsInRange(unit, Game.dataModel.globals.synergyActivationRadius, unit.team, true);
            for (int index = 0; index < targets.Count; index++)
            {
                GameUnit target = targets[index];
                for (int a = 0; a < target.abilities.Count; a++)
                {
                    GameUnitDataDrivenAbility ability = target.abilities[a];
                    if (!ability.isSynergyAbility)
                    {
                        continue;
                    }
                    else if (ability.abilityState == AbilityState.NOT_READY)
                    {
                        continue;
                    }

                    if (!synergyEligibleUnits.Contains(target))
                    {
                        synergyEligibleUnits.Add(target);
                        FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSynergyFoundTarget, target, mTransform.position, true);
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyFoundTarget);
                    }
                }
            }
        }

        bool anyNotFound = false;
        for (int index = synergyEligibleUnits.Count - 1; index >= 0; index--)
        {
            var target = synergyEligibleUnits[index];
            if (!targets.Contains(target))
            {
                FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSynergyLostTarget, target, mTransform.position, true);
                anyNotFound = true;
                synergyEligibleUnits.RemoveAt(index);
            }
        }
        if (anyNotFound)
        {
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyLostTarget);
        }

        targets.ReturnToPool();
    }
    /// <summary>
    /// Owner-only. Each ally in range other than this unit whose synergy ability is CASTING is told
    /// by RPC to trigger with this unit's ids, and this cast is marked as triggered.
    /// </summary>
    protected virtual void ActivateRemoteSynergies()
    {
        if(!unit.isOwner)
        {
            return;
        }

        if (isSynergyAbility)
        {
            PooledList<GameUnit> targets = GameUnit.GetTargetsInRange(unit, Game.dataModel.globals.synergyActivationRadius, unit.team, true);
            for (int index = 0; index < targets.Count; index++)
            {
                GameUnit target = targets[index];
                if (target == unit)
                {
                    continue;
                }

                for (int a = 0; a < target.abilities.Count; a++)
                {
                    GameUnitDataDrivenAbility ability = target.abilities[a];
                    if(ability.abilityState == AbilityState.CASTING && ability.isSynergyAbility)
                    {
                        synergyTriggered = true;
                        target.RPC(NetRPCMethod.ActivateSynergy_GameUnit, ability.abilityData.id, unit.dataID, unit.id);
                        FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSynergyApproved, target, mTransform.position, true);
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyApproved);
                    }
                }
            }
            targets.ReturnToPool();
        }
    }
    /// <summary>
    /// Receiving side of the synergy RPC. It is accepted once per cast, only while CASTING, and
    /// only if the triggering unit is known. It marks the cast as triggered, raises
    /// OnSynergyApproved with effects at the triggering unit, and broadcasts an analytics event.
    /// </summary>
    public virtual void RemoteSynergyTriggered(int unitId, int triggeredUnitId)
    {
        if(synergyTriggered)
        {
            return;
        }

        if (stateMachine.currentState != AbilityState.CASTING)
        {
            return;
        }

        GameUnit triggeredUnit = null;
        if (!GameUnit.units.TryGetValue(triggeredUnitId, out triggeredUnit))
        {
            return;
        }

        synergyTriggered = true;
        FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSynergyApproved, triggeredUnit, mTransform.position, true);
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnSynergyApproved);

        Game.BroadcastMessage(GameEvent.AnalyticsTrackEvent)
            .SetData(AnalyticsEvent.AbilityUsed)
            .SetData(abilityData)
            .SetData(triggeredUnit.data);
    }
    /// <summary>
    /// Strings that name ability events are processed directly. Any other string releases waiting
    /// delayed-animation actions: matching entries run, but only once per source action and key in
    /// this call, so a duplicate from a repeated cast keeps waiting for the next event. Entries
    /// past their timeout are removed, and run only for item abilities.
    /// </summary>
    protected virtual void OnAnimationEvent(string eventData)
    {
        // The name table is shared and filled once, by the first call on any instance.
        if (cachedEventNames.Count == 0)
        {
            for (int i = 0; i < EnumData<DataDrivenAbilityEvent>.count; i++)
            {
                cachedEventNames.Add(EnumData<DataDrivenAbilityEvent>.names[i], EnumData<DataDrivenAbilityEvent>.values[i]);
            }
        }

        DataDrivenAbilityEvent e;
        if (cachedEventNames.TryGetValue(eventData, out e))
        {
            ProcessIncomingEvent(e);
        }
        else
        {
            if (waitingAnimEvents != null)
            {
                PooledDictionary<DataDrivenAbilityActionBase, PooledList<string>> completedKeys = PooledDictionary<DataDrivenAbilityActionBase, PooledList<string>>.Get();
                // Walking backwards allows RemoveAt during the loop and runs the newest matching
                // entry first.
                for (int index = waitingAnimEvents.Count - 1; index >= 0; index--)
                {
                    AnimationDelayAction delayedAction = waitingAnimEvents[index];
                    bool hasCompleted = false;
                    bool invokeAction = false;
                    bool shouldRemove = false;
                    if (Time.time > delayedAction.timeout)
                    {
                        if (HasBehavior(DataDrivenAbilityBehavior.ItemAbility))
                        {
                            invokeAction = true;
                        }
                        hasCompleted = true;
                        shouldRemove = true;
                        GLog.LogErrorFormat(GLogCategory.ABILITY, "DelayedAnimAction '{0}' timed out for ability {1}", delayedAction.key, abilityData.id);
                    }
                    else if (delayedAction.key == eventData)
                    {
                        invokeAction = true;
                        hasCompleted = true;
                    }

                    if (hasCompleted)
                    {
                        if (!completedKeys.ContainsKey(delayedAction.sourceAction))
                        {
                            completedKeys.Add(delayedAction.sourceAction, PooledList<string>.Get());
                        }
                        if (shouldRemove || !completedKeys[delayedAction.sourceAction].Contains(delayedAction.key))
                        {
                            if (invokeAction)
                            {
                                delayedAction.action();
                            }
                            completedKeys[delayedAction.sourceAction].Add(delayedAction.key);
                            waitingAnimEvents.RemoveAt(index);
                            GenericObjectPool<AnimationDelayAction>.Return(delayedAction);
                        }
                    }
                }
                // Each per-source key list goes back to the pool before the dictionary that holds
                // them.
                foreach(var kv in completedKeys.ToList())
                {
                    kv.Value.ReturnToPool();
                }
                completedKeys.ReturnToPool();
                if (waitingAnimEvents.Count == 0)
                {
                    waitingAnimEvents.ReturnToPool();
                    waitingAnimEvents = null;
                }
            }
        }
    }
    /// <summary>
    /// The integer is cast straight to an event value without a range check.
    /// </summary>
    protected virtual void OnAnimationEvent(int eventData)
    {
        ProcessIncomingEvent((DataDrivenAbilityEvent)eventData);
    }
    /// <summary>
    /// Handles every unit's health-change broadcast. Damage this ability's object dealt to another
    /// unit raises OnAllyHit or OnEnemyHit. Changes to this unit raise the heal or damage-taken
    /// event and update RemainingFlatHealth. Changes to other units add to SetTargetInRange
    /// requirements whose value equals this unit's id.
    /// </summary>
    protected virtual void OnGameUnitHealthChanged(GameMessage msg)
    {
        AbilityDamage damage = msg.Get<AbilityDamage>(-1);
        NetView receiverView = NetView.Find(damage.receiverID);
        if(!receiverView)
        {
            return;
        }

        GameUnit targetUnit = receiverView.GetComponent<GameUnit>();
        NetView senderView = NetView.Find(damage.senderID);
        GameObject sender = senderView ? senderView.gameObject : null;
        if (targetUnit != unit && sender == mGameObject && damage.sumDamage < 0)
        {
            // This is our VFX so let's track it towards the Ability event
            if (targetUnit.team == unit.team)
            {
                // this is a friendly fire hit
                FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnAllyHit, targetUnit, targetUnit.mTransform.position, true);
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnAllyHit);
            }
            else
            {
                // this was an ENEMY hit and WE need to track the damage dealt
                FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnEnemyHit, targetUnit, targetUnit.mTransform.position, true);
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnEnemyHit);
                // Damage sums are negative, so this total grows more negative: two hits of -30
                // track -60.
                AddTrackedValue(DataDrivenAbilityEligibleCondition.TotalDamageDealt, damage.sumDamage);
            }

        }
        else if (targetUnit == unit)
        {
            // This is OUR health being affected, track appropriately
            if (damage.sumDamage > 0)
            {
                FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSelfHealReceived, targetUnit, targetUnit.mTransform.position, true);
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnSelfHealReceived);
            }
            else
            {
                FireTargetedEffectsEvent(DataDrivenAbilityEvent.OnSelfTakeDamageReceived, targetUnit, targetUnit.mTransform.position, true);
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnSelfTakeDamageReceived);
                // A zero sum on this unit lands in this branch and counts as damage taken.
                AddTrackedValue(DataDrivenAbilityEligibleCondition.TotalDamageTaken, damage.sumDamage);
            }
            SetTrackedValue(DataDrivenAbilityEligibleCondition.RemainingFlatHealth, unit.health);
        }
        else if (targetUnit != unit)
        {
            for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
            {
                if (abilityData.eligibilityRequirements[index].condition == DataDrivenAbilityEligibleCondition.SetTargetInRange)
                {
                    if (abilityData.eligibilityRequirements[index].value == unit.id)
                    {
                        AddTrackedValue(DataDrivenAbilityEligibleCondition.SetTargetInRange, 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Raises OnOwnerDies when this unit dies and OnKill when this object is the killer. Every
    /// death, including this unit's own, adds 1 to the same-team or opposing-team count; no range
    /// is checked here.
    /// </summary>
    protected virtual void OnGameUnitDied(GameMessage msg)
    {
        GameUnit diedUnit = msg.Get<GameUnit>();
        GameObject killer = msg.Get<GameObject>();
        if (diedUnit == unit)
        {
            // Our unit died
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnOwnerDies);
        }
        else
        {
            if (killer == mGameObject)
            {
                // Our ability killed something
                ProcessIncomingEvent(DataDrivenAbilityEvent.OnKill);
            }
        }

        if (diedUnit.team == unit.team)
        {
            // A friend died in range somewhere
            AddTrackedValue(DataDrivenAbilityEligibleCondition.UnitInRangeDiedOnSameTeam, 1);
        }
        else
        {
            // A foe died in range somewhere
            AddTrackedValue(DataDrivenAbilityEligibleCondition.UnitInRangeDiedOnOppTeam, 1);
        }
    }
    protected virtual void OnGameUnitRevived(GameMessage msg)
    {
        GameUnit revivedUnit = msg.Get<GameUnit>();
        if (revivedUnit == unit)
        {
            // Our unit was revived
            ProcessIncomingEvent(DataDrivenAbilityEvent.OnOwnerRecovers);
        }
    }
    protected virtual void OnGameUnitBeganMoving(GameUnit unit)
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnUnitMovementStart);
    }
    protected virtual void OnGameUnitDestinationReached(GameUnit obj)
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnUnitMovementFinish);
    }
    protected virtual void OnGameUnitTeleported(GameUnit arg1, Vector3 arg2)
    {
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnUnitTeleported);
    }
    /// <summary>
    /// Ignores projectiles from effects this ability does not own. It points the projectile at the
    /// default targeter's team and at this ability, tracks it, and raises OnProjectileCreation with
    /// the projectile and its impact position as temporary context, cleared afterwards.
    /// </summary>
    protected virtual void OnProjectileSpawned(VisualEffects.ProjectileProperties projectile)
    {
        if (!visualEffects.Contains(projectile.sender))
        {
            return;
        }

        projectile.projectile.targetTeam = abilityData.defaultTargeter.team;
        projectile.projectile.ability = this;
        executingProjectile = projectile;
        Vector3[] castPoint = new Vector3[] { projectile.impactPosition };
        getCastPoints = delegate { return castPoint; };
        projectileProperties.Add(projectile);
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnProjectileCreation);
        executingProjectile = null;
        getCastPoints = null;
    }
    /// <summary>
    /// Raises OnProjectileImpact with the projectile and its impact position as the only cast
    /// point. Both are cleared afterwards, so later events fall back to the unit position.
    /// </summary>
    protected virtual void OnProjectileImpact(VisualEffects.ProjectileProperties projectile)
    {
        if(!visualEffects.Contains(projectile.sender))
        {
            return;
        }
        executingProjectile = projectile;
        Vector3[] castPoint = new Vector3[] { projectile.impactPosition };
        getCastPoints = delegate { return castPoint; };
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnProjectileImpact);
        executingProjectile = null;
        getCastPoints = null;
    }
    /// <summary>
    /// Raises OnProjectileFinish with the same temporary context, then stops tracking the
    /// projectile.
    /// </summary>
    protected virtual void OnProjectileComplete(VisualEffects.ProjectileProperties projectile)
    {
        if (!visualEffects.Contains(projectile.sender))
        {
            return;
        }
        executingProjectile = projectile;
        Vector3[] castPoint = new Vector3[] { projectile.impactPosition };
        getCastPoints = delegate { return castPoint; };
        ProcessIncomingEvent(DataDrivenAbilityEvent.OnProjectileFinish);
        this.projectileProperties.Remove(projectile);
        executingProjectile = null;
        getCastPoints = null;
    }

    //##################
    // Misc Ability Types
    //##################

    #region Misc_Ability_Types
    // Sorting
    protected virtual void InitializeSortingFunctions()
    {
        // Sorting
        SortByTauntFunc = x => SortByTaunt(x);
        // Each lambda calls the virtual method, so overrides in a subclass are used for sorting.
        SortByRangeFunc = x => SortByRange(x);
        SortByHealthFunc = x => SortByHealth(x);
        SortByBossesFirstFunc = x => SortByBossesFirst(x);
        SortByRandomFunc = x => SortByRandom(x);
        SortByLookVectorFunc = x => SortByLookVector(x);
    }
    /// <summary>
    /// Higher Aggro sorts first. The two-argument comparers that follow break ties in Aggro using
    /// range from sortingCenterPoint, health percent, or boss status.
    /// </summary>
    public virtual int SortByTaunt(GameUnit x, GameUnit y)
    {
        return y.GetStatValue(UnitStatType.Aggro).CompareTo(x.GetStatValue(UnitStatType.Aggro));
    }
    public virtual int SortByClosest(GameUnit x, GameUnit y)
    {
        int tauntDiff = SortByTaunt(x, y);
        if (tauntDiff == 0)
        {
            float distX = GameUnit.GetRange(sortingCenterPoint, x);
            float distY = GameUnit.GetRange(sortingCenterPoint, y);
            return distX.CompareTo(distY);
        }
        return tauntDiff;
    }
    public virtual int SortByFurthest(GameUnit x, GameUnit y)
    {
        int tauntDiff = SortByTaunt(x, y);
        if (tauntDiff == 0)
        {
            float distX = GameUnit.GetRange(sortingCenterPoint, x);
            float distY = GameUnit.GetRange(sortingCenterPoint, y);
            return distY.CompareTo(distX);
        }
        return tauntDiff;
    }
    public virtual int SortByHighestHealth(GameUnit x, GameUnit y)
    {
        int tauntDiff = SortByTaunt(x, y);
        if (tauntDiff == 0)
        {
            return x.healthPercent.CompareTo(y.healthPercent);
        }
        return tauntDiff;
    }
    public virtual int SortByLowestHealth(GameUnit x, GameUnit y)
    {
        int tauntDiff = SortByTaunt(x, y);
        if (tauntDiff == 0)
        {
            return y.healthPercent.CompareTo(x.healthPercent);
        }
        return tauntDiff;
    }
    public virtual int SortByBossesFirst(GameUnit x, GameUnit y)
    {
        int tauntDiff = SortByTaunt(x, y);
        if (tauntDiff == 0)
        {
            bool xIsBoss = x.isBoss;
            bool yIsBoss = y.isBoss;
            if (xIsBoss && !yIsBoss)
            {
                return -1;
            }
            else if (yIsBoss && !xIsBoss)
            {
                return 1;
            }
            return 0;
        }
        return tauntDiff;
    }
    public virtual int SortByRandom(GameUnit x, GameUnit y)
    {
        return UnityEngine.Random.Range(0, 100);
    }
    public virtual int SortByLookVector(GameUnit x, GameUnit y)
    {
        Vector3 lookVec = unit.lookVector != Vector3.zero ? unit.lookVector : mTransform.forward;
        Vector3 relativeVec = x.mTransform.position - unit.mTransform.position;
        float angleX = Vector3.Angle(lookVec, relativeVec);

        // Vector from looking unit to target unit
        relativeVec = y.mTransform.position - unit.mTransform.position;
        float angleY = Vector3.Angle(lookVec, relativeVec);
        angleX.CompareTo(angleY);
        return angleX.CompareTo(angleY);
    }

    // Sorting Functions
    public virtual float SortByTaunt(GameUnit x)
    {
        // Raw Aggro value; the other keys use it to put taunting units ahead.
        return x.GetStatValue(UnitStatType.Aggro);
    }
    /// <summary>
    /// A unit with Aggro gets its negated Aggro as key, so with ascending order Aggro 5 (key -5)
    /// comes before any distance. Units without Aggro sort by distance from sortingCenterPoint.
    /// </summary>
    public virtual float SortByRange(GameUnit x)
    {
        float value = SortByTaunt(x);
        if (value == 0f)
        {
            return GameUnit.GetRange(sortingCenterPoint, x);
        }
        return -value;
    }
    /// <summary>
    /// Uses raw health, not health percent, for units without Aggro.
    /// </summary>
    public virtual float SortByHealth(GameUnit x)
    {
        float value = SortByTaunt(x);
        if (value == 0f)
        {
            return x.health;
        }
        return -value;
    }
    /// <summary>
    /// Bosses get key 0 and other units 1, so an ascending sort puts bosses first among units
    /// without Aggro.
    /// </summary>
    public virtual float SortByBossesFirst(GameUnit x)
    {
        float value = SortByTaunt(x);
        if (value == 0f)
        {
            return x.data.classType.HasFlag(UnitClassType.Boss) ? 0 : 1;
        }
        return -value;
    }
    public virtual float SortByRandom(GameUnit x)
    {
        // A new whole number from 0 to 99 on each call.
        return UnityEngine.Random.Range(0, 100);
    }
    /// <summary>
    /// Angle between the unit's look direction (or the ability's forward when none is set) and the
    /// direction to the target: 0 is straight ahead, 180 straight behind.
    /// </summary>
    public virtual float SortByLookVector(GameUnit x)
    {
        Vector3 lookVec = unit.lookVector != Vector3.zero ? unit.lookVector : mTransform.forward;
        Vector3 relativeVec = x.mTransform.position - unit.mTransform.position;
        return Vector3.Angle(lookVec, relativeVec);
    }

    /// <summary>
    /// Predicates for SendActivationDamageEvents: drop stat entries that sum to zero, then targets
    /// whose damage record is left empty.
    /// </summary>
    public static bool RemoveEmptyStatTypes(KeyValuePair<UnitStatType, float> kvp)
    {
        return kvp.Value == 0;
    }
    public static bool RemoveEmptyStatTypes(KeyValuePair<UnitStatType, int> kvp)
    {
        return kvp.Value == 0;
    }
    public static bool RemoveEmptyActivationDictionaries(KeyValuePair<GameUnit, AbilityDamage> kvp)
    {
        return kvp.Value.values.Count == 0;
    }
    public Visualizer GetVisualizer()
    {
        // Every instance returns the same static object.
        return dummyRuntimeVisualizer;
    }


    #endregion Misc_Ability_Types

    // Events
    #region Events
    protected virtual bool HandleEvent(DataDrivenAbilityEvent e)
    {
        // These built-in reactions run before the event's configured callbacks. OnAbilityStart
        // clears the tracked values of resetOnUse requirements, across all of the unit's abilities
        // when tracking is shared. Every path shown returns true; a subclass can return false to
        // skip the event's callbacks, effects and damage.
        switch (e)
        {
            case DataDrivenAbilityEvent.OnAbilityStart:
            {
                for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
                {
                    var eligibility = abilityData.eligibilityRequirements[index];
                    if (eligibility.resetOnUse)
                    {
                        if (eligibility.abilitiesShareTracking)
                        {
                            for (int abilityIndex = 0; abilityIndex < unit.abilities.Count; abilityIndex++)
                            {
                                if (unit.abilities[abilityIndex].trackedEligibility.ContainsKey(eligibility))
                                {
                                    unit.abilities[abilityIndex].trackedEligibility.Remove(eligibility);
                                }
                            }
                        }
                        else if (trackedEligibility.ContainsKey(eligibility))
                        {
                            trackedEligibility.Remove(eligibility);
                        }
                    }
                }
                break;
            }
            case DataDrivenAbilityEvent.OnSynergySuccess:
            {
                if (isSynergyAbility)
                {
                    SetUnitStateAbility();
                }
                break;
            }
            case DataDrivenAbilityEvent.OnOwnerDies:
            {
                FireSynergyIneligible();
                break;
            }

        }

        return true;
    }
    #endregion Events

    //##################
    // Visual Effects
    //##################

    #region Visual_Effects
    protected virtual void FireEmptyEffectsEvent()
    {
        // If we've already fired an event, don't fire an additional time
        for (int firedIndex = 0; firedIndex < firedEvents.Count; firedIndex++)
        {
            if (firedEvents[firedIndex] == executingEvent)
            {
                return;
            }
        }

        if (mTransform == null)
        {
            return;
        }

        // With no cast context, the single point is range ahead of the ability along its forward
        // axis: range 6 at the origin facing +Z gives (0, 0, 6).
        PooledList<Vector3> castPoints = PooledList<Vector3>.Get();
        if (getCastPoints != null)
        {
            Vector3[] points = getCastPoints();
            for (int point = 0; point < points.Length; point++)
            {
                castPoints.Add(points[point]);
            }
        }
        else
        {
            // Get one point from the origin
            castPoints.Add(mTransform.position + mTransform.forward * GetFloatValue(abilityData.defaultTargeter.targeterShape.range));
        }
        
        // If we have no event to fire (so no Targets or Projectiles we're just gonna fire the executing event at each cast point and call it a day
        for (int index = 0; index < visualEffects.Count; index++)
        {
            // Only effects that have data-driven effect entries play the sequence, once per cast
            // point.
            if (visualEffects[index].dataDrivenEffects.Count > 0)
            {
                for (int castPointIndex = 0; castPointIndex < castPoints.Count; castPointIndex++)
                {
                    visualEffects[index].ExecuteSequence(mGameObject, executingEvent, castPoints[castPointIndex], mTransform);
                }
            }
        }
        castPoints.ReturnToPool();
    }
    /// <summary>
    /// Plays event e on every effect, aimed at the target's transform. Recording e stops
    /// ProcessIncomingEvent from also playing the empty effect when e is the executing event.
    /// </summary>
    protected virtual void FireTargetedEffectsEvent(DataDrivenAbilityEvent e, GameUnit target, Vector3 castPosition, bool addFiredEvent)
    {
        for (int index = 0; index < visualEffects.Count; index++)
        {
            visualEffects[index].ExecuteSequence(mGameObject, e, castPosition, mTransform, target.transform);
        }
        if (addFiredEvent)
        {
            firedEvents.Add(e);
        }
    }
    #endregion VisualEffects

    //##################
    // Utilities
    //##################

    #region Utilities
    protected virtual Vector3 GetTargetLocation(DataDrivenAbilityTargetLocation location, GameUnit currentTarget)
    {
        // Resolves where a targeter is centered. Origin averages the current cast points, so
        // (0,0,0) and (4,0,2) give (2,0,1), and falls back to the unit position. Target uses the
        // given unit, or the caster when none is given. Projectile uses the running projectile's
        // impact point, otherwise the first cast point, otherwise it logs and returns
        // Vector3.zero.
        Vector3 loc = Vector3.zero;
        switch (location)
        {
            case DataDrivenAbilityTargetLocation.Origin:
                // Multiple cast points are averaged into a single origin location
                Vector3[] activationLocations = null;
                if (getCastPoints != null)
                {
                    activationLocations = getCastPoints();
                }
                if (activationLocations != null && activationLocations.Length > 0)
                {
                    Vector3 castPointAverage = Vector3.zero;
                    for (int index = 0; index < activationLocations.Length; index++)
                    {
                        castPointAverage += activationLocations[index];
                    }
                    castPointAverage /= (float)activationLocations.Length;
                    loc = castPointAverage;
                }
                else
                {
                    loc = unit.mTransform.position;
                }
                break;
            case DataDrivenAbilityTargetLocation.Self:
                loc = unit.mTransform.position;
                break;
            case DataDrivenAbilityTargetLocation.Target:
                if (currentTarget != null)
                {
                    loc = currentTarget.mTransform.position;
                }
                else
                {
                    loc = unit.mTransform.position;
                }
                break;
            case DataDrivenAbilityTargetLocation.Projectile:
                if (executingProjectile != null)
                {
                    loc = executingProjectile.impactPosition;
                }
                else
                {
                    if (getCastPoints != null)
                    {
                        Vector3[] castPoints = getCastPoints();
                        if (castPoints.Length > 0)
                        {
                            loc = castPoints[0];
                            break;
                        }
                    }
                    GLog.LogWarningFormat(GLogCategory.ABILITY, "{0} is set to use projectile but none was found or was destroyed", location);
                }
                break;
            default:
                loc = unit.mTransform.position;
                GLog.LogWarningFormat(GLogCategory.ABILITY, "{0} is not fully implemented", location);
                break;
        }

        return loc;
    }

    protected virtual float SampleCurve(DataDrivenAbilityCurve curve)
    {
        // Curve time is progress through the current phase: 0.5 seconds into a 2-second cast
        // samples at 0.25. Outside CASTING and ACTIVE it samples at time 0.
        float time = 0;
        switch (abilityState)
        {
            case AbilityState.CASTING:
                time = (Time.time - abilityWaitStartTime) / GetSpecialData(DataDrivenAbilitySpecialDataType.CastTime);
                break;
            case AbilityState.ACTIVE:
                time = (Time.time - abilityWaitStartTime) / GetSpecialData(DataDrivenAbilitySpecialDataType.ActiveDuration);
                break;
        }

        // The cache is keyed by the data curve object, so each curve is built once per enable and
        // reused afterwards.
        if (curves.ContainsKey(curve))
        {
            return curves[curve].Evaluate(time);
        }

        // Keyframes are copied with their tangents and tangent modes, so the runtime curve has the
        // same shape as the data.
        Keyframe[] keyframes = new Keyframe[curve.keyframes.Count];
        for (int k = 0; k < keyframes.Length; k++)
        {
            keyframes[k] = new Keyframe(curve.keyframes[k].time, curve.keyframes[k].value, curve.keyframes[k].inTangent, curve.keyframes[k].outTangent);
            keyframes[k].tangentMode = curve.keyframes[k].tangentMode;
        }

        AnimationCurve newCurve = new AnimationCurve(keyframes);
        curves.Add(curve, newCurve);
        return newCurve.Evaluate(time);
    }

    /// <summary>
    /// Destructibles and units that carve the navmesh always count as visible. Otherwise a
    /// wall-layer linecast from one unit above the center to the target's center decides. If the
    /// line is blocked, the target still counts when its collider is among those overlapping a
    /// 1-unit sphere at the center, so a target standing at the center is kept.
    /// </summary>
    protected virtual bool DetermineTargetInLineOfSight(GameUnit target, Vector3 center)
    {
        if(target is GameUnit_Destructible || target.carveNavmesh)
        {
            return true;
        }
        if (Physics.Linecast(center + Vector3.up, target.center, 1 << LayerMasks.Walls, QueryTriggerInteraction.Ignore))
        {
            Collider[] hits = AllocatedArray<Collider>.Get(5);
            int count = Physics.OverlapSphereNonAlloc(center, 1f, hits);
            for (int index = 0; index < count; index++)
            {
                if (hits[index] == target.mCollider)
                {
                    AllocatedArray<Collider>.Return(hits);
                    return true;
                }
            }
            AllocatedArray<Collider>.Return(hits);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Checks run in order: forceActiveState, cooldown, the post-overheat phases, an empty magazine
    /// on a start attempt, then eligibility. The magazine check applies only when isStarting, so an
    /// empty magazine does not keep the ability out of READY; it rejects the actual start.
    /// </summary>
    protected virtual bool CanAbilityGotoReady(bool isStarting = false)
    {
        // Force Active State
        if (!forceActiveState)
        {
            return false;
        }

        // Cooldown
        if (remainingCooldown > 0f)
        {
            return false;
        }

        // Overheat
        if(HasBehavior(DataDrivenAbilityBehavior.OverHeat))
        {
            if(overheatState == OverheatState.POST_OVERHEAT_DISSIPATION || overheatState == OverheatState.POST_OVERHEAT_DELAY)
            {
                return false;
            }
        }
        // Regenerating Magazine
        if (HasBehavior(DataDrivenAbilityBehavior.RegeneratingMagazine) && regenMagAmmo == 0 && isStarting)
        {
            RestartRegenMagTimer();
            FireAttemptOnEmpty?.Invoke();
            return false;
        }

        // Check Eligibility
        if(!IsEligible())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// All requirements with a tracked value must hold. Percentage thresholds on
    /// RemainingFlatHealth are scaled by max health: 0.25 against 800 max health compares with 200.
    /// A requirement with nothing tracked yet is compared against 0.
    /// </summary>
    protected virtual bool IsEligible()
    {
        for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
        {
            DataDrivenAbilityEligibility condition = abilityData.eligibilityRequirements[index];
            float trackedValue = 0f;
            float eligibilityValue = condition.value;
            if (trackedEligibility.TryGetValue(condition, out trackedValue))
            {
                if ((condition.valueType == StatApplyType.Percentage) 
                    && (condition.condition == DataDrivenAbilityEligibleCondition.RemainingFlatHealth))
                {
                    eligibilityValue = unit.maxHealth * eligibilityValue;
                }

                bool eligible = CheckEligibilityRequirement(condition.operation, eligibilityValue, trackedValue);
                if (!eligible)
                {
                    return false;
                }
            }
            else
            {
                return CheckEligibilityRequirement(condition.operation, eligibilityValue, trackedValue);
            }
        }
        return true;
    }

    /// <summary>
    /// The operation is a flag set. IsEqualTo with IsLessThan means tracked &lt;= value, and
    /// IsEqualTo with IsGreaterThan means tracked &gt;= value. A single flag means ==, &gt; or
    /// &lt;, and any other combination fails. The tracked value is on the left: IsLessThan with
    /// value 3 passes for a tracked 2.
    /// </summary>
    protected virtual bool CheckEligibilityRequirement(DataDrivenAbilityEligibleOperation flags, float value, float trackedValue)
    {
        if ((flags & DataDrivenAbilityEligibleOperation.IsEqualTo) == DataDrivenAbilityEligibleOperation.IsEqualTo 
            && (flags & DataDrivenAbilityEligibleOperation.IsLessThan) == DataDrivenAbilityEligibleOperation.IsLessThan)
        {
            return trackedValue <= value;
        }
        else if ((flags & DataDrivenAbilityEligibleOperation.IsEqualTo) == DataDrivenAbilityEligibleOperation.IsEqualTo 
            && (flags & DataDrivenAbilityEligibleOperation.IsGreaterThan) == DataDrivenAbilityEligibleOperation.IsGreaterThan)
        {
            return trackedValue >= value;
        }
        else if (flags == DataDrivenAbilityEligibleOperation.IsEqualTo)
        {
            return value == trackedValue;
        }
        else if (flags == DataDrivenAbilityEligibleOperation.IsGreaterThan)
        {
            return trackedValue > value;
        }
        else if (flags == DataDrivenAbilityEligibleOperation.IsLessThan)
        {
            return trackedValue < value;
        }
        return false;
    }

    /// <summary>
    /// Adds to every requirement with this condition, starting new entries at 0.
    /// </summary>
    protected virtual void AddTrackedValue(DataDrivenAbilityEligibleCondition condition, float addedValue)
    {
        for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
        {
            DataDrivenAbilityEligibility eligibility = abilityData.eligibilityRequirements[index];
            if (eligibility.condition != condition)
            {
                continue;
            }

            if (!trackedEligibility.ContainsKey(eligibility))
            {
                trackedEligibility.Add(eligibility, 0f);
            }
            trackedEligibility[eligibility] += addedValue;
        }
    }

    /// <summary>
    /// Overwrites every requirement with this condition, creating entries as needed.
    /// </summary>
    protected virtual void SetTrackedValue(DataDrivenAbilityEligibleCondition condition, float trackedValue)
    {
        for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
        {
            DataDrivenAbilityEligibility eligibility = abilityData.eligibilityRequirements[index];
            if (eligibility.condition != condition)
            {
                continue;
            }

            if (!trackedEligibility.ContainsKey(eligibility))
            {
                trackedEligibility.Add(eligibility, trackedValue);
            }
            else
            {
                trackedEligibility[eligibility] = trackedValue;
            }
        }
    }
    #endregion Utilities

    //###################
    // IDataDrivenAbility
    //###################

    #region IDataDrivenAbility
    public virtual void CancelAbility()
    {
        // Forces NOT_READY, fires the cancel animation trigger, and cancels every tagged routine
        // (active ticks, stack charges, modifier areas). Untagged delayed work keeps running.
        stateMachine.ChangeState(AbilityState.NOT_READY);
        SetUnitStateCanceledAbility();
        ThreadedDelegate.CancelAll(delegateTag);
    }
    /// <summary>
    /// A missing value logs a warning and reads as 0. Otherwise the value is evaluated with the
    /// curve sampler and the unit's perk upgrades.
    /// </summary>
    public virtual float GetFloatValue(DataDrivenAbilityTargeterFloatValue val)
    {
        if(val == null)
        {
            GLog.LogWarningFormat(GLogCategory.ABILITY, "{0} has a null DataDrivenAbilityTargeterFloatValue", abilityData);
            return 0f;
        }
        return val.GetValue(getCurveFunc, unit.playerUnitData?.perkUpgrades);
    }
    /// <summary>
    /// Returns the first entry of the requested type; a missing type reads as 0, which the callers
    /// treat as off.
    /// </summary>
    public virtual float GetSpecialData(DataDrivenAbilitySpecialDataType type)
    {
        for (int index = 0; index < abilityData.specialData.Count; index++)
        {
            DataDrivenAbilitySpecialData specialData = abilityData.specialData[index];
            if (specialData.type == type)
            {
                return specialData.value;
            }
        }
        return 0f;
    }
    /// <summary>
    /// Builds a target list for a targeter. It gathers candidates by shape around the resolved
    /// center, drops units closer to the caster than minimumDistance, units failing the target mask
    /// and (if required) units out of sight, then sorts, trims to the maximum count and optionally
    /// locks the unit's focus onto the first. A positive maxTargetOverride replaces the
    /// perk-adjusted maximum, and customRange -1 uses the shape's own range. The caller must return
    /// the pooled list.
    /// </summary>
    public virtual PooledList<GameUnit> GetTargets(DataDrivenAbilityTargeter targeter, GameUnit currentTarget, int maxTargetOverride = -1 /* disregards perks in the case of overiden value */, float customRange = -1, bool useLineOfSight = true)
    {
        Vector3 targetLocation = GetTargetLocation(targeter.center, currentTarget);

        PooledList<GameUnit> targets = null;
        // Get a list of potential targets based on shape
        GameUnit origin = (targeter.center == DataDrivenAbilityTargetLocation.Self) ? unit : null;
        // Only a Self center passes the caster as origin to the range queries.
        switch (targeter.targeterShape.shape)
        {
            // CIRCLE uses the shape's size as its radius, not its range.
            case DataDrivenAbilityTargeterShapeType.CIRCLE:
            {
                if(customRange == -1)
                {
                    customRange = GetFloatValue(targeter.targeterShape.size);
                }
                targets = GameUnit.GetTargetsInRange(targetLocation, customRange, targeter.team, origin, true);
            }
            break;
            // CONE keeps units whose angle from the unit's forward, measured from the ability's
            // position, is at most size in either direction, so the cone spans twice size.
            case DataDrivenAbilityTargeterShapeType.CONE:
            {
                if (customRange == -1)
                {
                    customRange = GetFloatValue(targeter.targeterShape.range);
                }
                targets = GameUnit.GetTargetsInRange(targetLocation, customRange, targeter.team, origin, true);
                Vector3 forward = unit.mTransform.forward;
                float shapeAngle = GetFloatValue(targeter.targeterShape.size);
                for (int index = targets.Count - 1; index >= 0; index--)
                {
                    Vector3 targetDerivative = targets[index].mTransform.position - mTransform.position;
                    float targetAngle = MathUtilities.AngleSigned(forward, targetDerivative, Vector3.up);
                    if (Mathf.Abs(targetAngle) > shapeAngle)
                    {
                        targets.RemoveAt(index);
                    }
                }
            }
            break;
            // LINE gathers units within range of the center, then keeps those inside a line volume
            // starting at the ability's position along the unit's forward, with size as its width
            // and range as its length.
            case DataDrivenAbilityTargeterShapeType.LINE:
            {
                if (customRange == -1)
                {
                    customRange = GetFloatValue(targeter.targeterShape.range);
                }
                targets = GameUnit.GetTargetsInRange(targetLocation, customRange, targeter.team, origin, true);
                Vector3 forward = unit.mTransform.forward;
                for (int index = targets.Count - 1; index >= 0; index--)
                {
                    Vector3 targetDerivative = targets[index].mTransform.position;

                    bool isWithinLineAoe = MathUtilities.IsPointInLineVolume(mTransform.position, forward, targetDerivative, GetFloatValue(targeter.targeterShape.size), GetFloatValue(targeter.targeterShape.range));
                    if (!isWithinLineAoe)
                    {
                        targets.RemoveAt(index);
                    }
                }
            }
            break;
            // SPHERECAST ignores the center. It casts from one unit above the ability along its
            // forward, with size as radius and range as length, keeping hit units on the layers of
            // the targeter's team. A range of 0 returns an empty list.
            case DataDrivenAbilityTargeterShapeType.SPHERECAST:
            {
                targets = PooledList<GameUnit>.Get();

                if (customRange == -1)
                {
                    customRange = GetFloatValue(targeter.targeterShape.range);
                }
                if (customRange == 0)
                {
                    break;
                }

                float shapeSize = GetFloatValue(targeter.targeterShape.size);
                Ray ray = new Ray(mTransform.position + Vector3.up, mTransform.forward);
                var hits = Physics.SphereCastAll(ray, shapeSize, customRange);
                Debug.DrawLine(ray.origin, ray.origin + ray.direction * customRange, Color.yellow, 0.5f);
                for (int hitIndex = 0; hitIndex < hits.Length; hitIndex++)
                {
                    var tryUnit = hits[hitIndex].collider.GetComponent<GameUnit>();
                    if (tryUnit)
                    {
                        var mask = (LayerMask)GameUnit.GetLayerMask(targeter.team, unit.gameObject);
                        if (mask.Contains(tryUnit.gameObject.layer))
                        {
                            targets.Add(tryUnit);
                        }
                    }
                }
            }
            break;
            // Each custom location is a local offset from the ability's transform, or from the
            // named child when it is found. Units within that point's radius are added once each.
            // The computed points become getCastPoints, so later Origin and effect positions use
            // them until a caller resets the context.
            case DataDrivenAbilityTargeterShapeType.CUSTOM:
            {
                PooledList<GameUnit> allTargets = new PooledList<GameUnit>();
                Vector3[] castPoints = new Vector3[targeter.targeterShape.customTargetLocations.Count];
                for (int targetIndex = 0; targetIndex < targeter.targeterShape.customTargetLocations.Count; targetIndex++)
                {
                    DataDrivenAbilityTargeterCustomLocation customLoc = targeter.targeterShape.customTargetLocations[targetIndex];
                    Vector3 customCastPoint = mTransform.TransformPoint(customLoc.x, customLoc.y, customLoc.z);
                    if (string.IsNullOrEmpty(customLoc.childName))
                    {
                        castPoints[targetIndex] = customCastPoint;
                    }
                    else
                    {
                        Transform boneRef = mTransform.Search(customLoc.childName);
                        castPoints[targetIndex] = boneRef ? boneRef.TransformPoint(customLoc.x, customLoc.y, customLoc.z) : customCastPoint;
                    }
                    PooledList<GameUnit> targetsAtCastPoint = GameUnit.GetTargetsInRange(castPoints[targetIndex], customLoc.pointRadius, targeter.team, origin, true);
                    targetsAtCastPoint.RemoveAll(delegate(GameUnit q)
                    {
                        return allTargets.Contains(q);
                    });
                    allTargets.AddRange(targetsAtCastPoint);
                    targetsAtCastPoint.ReturnToPool();
                }
                targets = allTargets;
                getCastPoints = delegate { return castPoints; };
            }
            break;
            default:
                break;
        }

        // minimumDistance is measured from the caster, not from the targeter's center.
        if (targeter.minimumDistance > 0)
        {
            targets.RemoveAll((gu) => Vector3.Distance(gu.mTransform.position, unit.mTransform.position) < targeter.minimumDistance);
        }

        for (int index = targets.Count - 1; index >= 0; index--)
        {
            if (targets[index] == null || !TargetFitsMask(targets[index], targeter.targetMask))
            {
                targets.RemoveAt(index);
            }
        }

        // Callers pass useLineOfSight false to skip this check even when the targeter asks for it;
        // splash damage does.
        if (targeter.requiresLineOfSight && useLineOfSight)
        {
            for (int index = targets.Count - 1; index >= 0; index--)
            {
                if (!DetermineTargetInLineOfSight(targets[index], targetLocation))
                {
                    targets.RemoveAt(index);
                }
            }
        }

        // Sort the targets
        this.sortingCenterPoint = targetLocation;
        // randomTargets takes precedence over any sortTargets setting.
        if (targeter.randomTargets)
        {
            targets.Sort_NoHeapAlloc(SortByRandom);
        }
        else
        {
            // Sort targets in reverse
            switch (targeter.sortTargets)
            {
                case DataDrivenAbilityTargeterSortMethod.FURTHEST:
                {
                    targets.Sort_NoHeapAlloc(SortByRangeFunc, true);
                }
                break;
                case DataDrivenAbilityTargeterSortMethod.CLOSEST:
                {
                    targets.Sort_NoHeapAlloc(SortByRangeFunc);
                }
                break;
                case DataDrivenAbilityTargeterSortMethod.BOSSESFIRST:
                {
                    targets.Sort_NoHeapAlloc(SortByBossesFirstFunc);
                }
                break;
                case DataDrivenAbilityTargeterSortMethod.HIGHESTHEALTH:
                {
                    targets.Sort_NoHeapAlloc(SortByHealthFunc, true);
                }
                break;
                case DataDrivenAbilityTargeterSortMethod.LOWESTHEALTH:
                {
                    targets.Sort_NoHeapAlloc(SortByHealthFunc);
                }
                break;
            }

            // For item abilities that charge stacks, when nothing was found and the unit has a
            // focused transform, the focused unit becomes the only target.
            if (
                HasBehavior(DataDrivenAbilityBehavior.ItemAbility)
                && HasBehavior(DataDrivenAbilityBehavior.ChargesCurrentStacks)
                && unit.focusedTransform
                )
            {
                if(targets.Count == 0)
                {
                    targets.RemoveAll(q => q.transform == unit.focusedTransform);
                    targets.Insert(0, unit.focusedTransform.GetComponent<GameUnit>());
                }
            }

        }

        // Restrict the number of targets
        int maxNumberOfTargets = maxTargetOverride > 0 ? maxTargetOverride : targeter.GetPerkMaxTargets(unit.playerUnitData?.perkUpgrades);
        // Lower-priority targets are trimmed from the end: 5 sorted targets with a maximum of 3
        // keep the first three.
        if (targets.Count > maxNumberOfTargets)
        {
            // Trim lower priority targets off the end of the list
            for (int index = targets.Count - 1; index >= maxNumberOfTargets; index--)
            {
                targets.RemoveAt(index);
            }
        }

        // Lock on to our target
        if (targets.Count > 0 && targeter.lockOnTarget)
        {
            // Focus follows the first target after sorting and trimming, for lockOnDuration.
            unit.FocusTarget(targets[0].mTransform, targeter.lockOnDuration);
        }


        return targets;
    }

    /// <summary>
    /// Only returns alive, unimmune units unless stated otherwise
    /// </summary>
    public virtual bool TargetFitsMask(GameUnit target, DataDrivenAbilityTargetFlag flags)
    {
        // Checks run in order and the first passing flag admits the target. ShouldTargetDead
        // admits a dead unit without Default, and TargetSelfTeam admits any unit other than the
        // caster whether alive or immune. NeverBots is the only flag that excludes, and it is
        // checked first.
        if ((flags & DataDrivenAbilityTargetFlag.NeverBots) == DataDrivenAbilityTargetFlag.NeverBots &&
            target.isBot)
        {
            return false;
        }
        // Prioritized Flags

        // If dead units allowed and they're dead -> true
        if ((flags & DataDrivenAbilityTargetFlag.ShouldTargetDead) == DataDrivenAbilityTargetFlag.ShouldTargetDead &&
            !target.isAlive)
        {
            return true;
        }
        // If immune units are allowed and they're immune -> true
        if ((flags & DataDrivenAbilityTargetFlag.ShouldTargetImmune) == DataDrivenAbilityTargetFlag.ShouldTargetImmune &&
            target.isImmune)
        {
            return true;
        }
        // If non-boss units are targetable and this one isn't a boss -> true
        if ((flags & DataDrivenAbilityTargetFlag.ShouldTargetNonBosses) == DataDrivenAbilityTargetFlag.ShouldTargetNonBosses &&
            !target.isBoss)
        {
            return true;
        }
        // If boss units are targetable and this one is a boss -> true
        if ((flags & DataDrivenAbilityTargetFlag.ShouldTargetBosses) == DataDrivenAbilityTargetFlag.ShouldTargetBosses &&
            target.isBoss)
        {
            return true;
        }
        // If units other than ourselves are targetable and this isn't us -> true
        if ((flags & DataDrivenAbilityTargetFlag.TargetSelfTeam) == DataDrivenAbilityTargetFlag.TargetSelfTeam &&
            target != unit)
        {
            return true;
        }
        // If the target is a player Unit -> true
        if ((flags & DataDrivenAbilityTargetFlag.TargetPlayers) == DataDrivenAbilityTargetFlag.TargetPlayers &&
            GameUnit.playerUnits.Contains(target))
        {
            return true;
        }
        // Else it's a default target only if the unit is alive and unimmune
        if ((flags & DataDrivenAbilityTargetFlag.Default) == DataDrivenAbilityTargetFlag.Default &&
            !target.isImmune && target.isAlive)
        {
            return true;
        }
        return false;
    }

    public virtual void ProcessIncomingEvent(DataDrivenAbilityEvent e)
    {
        // executingEvent is still e after this returns; callers that need the previous event save
        // and restore it themselves.
        executingEvent = e;
        if (!HandleEvent(e))
        {
            return;
        }

        // Pending damage left over from earlier casts is discarded when a new cast starts.
        if (e == DataDrivenAbilityEvent.OnAbilityStart)
        {
            activationDamage.Clear();
        }

        // Callbacks run in data order, and each one sees the effects and damage of those before
        // it.
        for (int index = 0; index < abilityData.callbacks.Count; index++)
        {
            DataDrivenAbilityActionCallback callback = abilityData.callbacks[index];
            if (callback.triggerEvent != e)
            {
                continue;
            }
            ProcessAbilityAction(abilityData.callbacks[index].callback);
        }

        // If we didn't fire anything, we need to fire an empty effect
        bool shouldFireEmptyEffect = true;
        for (int firedIndex = 0; firedIndex < firedEvents.Count; firedIndex++)
        {
            if (firedEvents[firedIndex] == executingEvent)
            {
                shouldFireEmptyEffect = false;
                break;
            }
        }
        if (shouldFireEmptyEffect)
        {
            FireEmptyEffectsEvent();
        }
        // Cleared so the next event starts fresh. A nested event processed inside a callback
        // clears it as well.
        firedEvents.Clear();


        // Send any activation damage
        SendActivationDamageEvents(e);

        // The broadcast goes out after this event's damage has been sent.
        Game.BroadcastMessage(GameEvent.AbilityTriggeredOnUnit).SetData(this, e);
    }
    public virtual void ProcessAbilityAction(DataDrivenAbilityActionBase action)
    {
        Action<DataDrivenAbilityActionBase> actionMethod = null;
        // The lookup uses the action's exact runtime type; an unregistered type logs an error and
        // does nothing.
        if (abilityActions.TryGetValue(action.GetType(), out actionMethod))
        {
            actionMethod(action);
        }
        else
        {
            Debug.LogErrorFormat("No DataDrivenAbilityAction method found for {0}", action.GetType().Name);
        }
    }
    /// <summary>
    /// First strips zero stat entries and drops targets left with nothing. It then sends one damage
    /// RPC to each target whose record was stamped with e, and forgets that record. Records stamped
    /// with other events stay until their own event is sent or the next OnAbilityStart clears them.
    /// </summary>
    public virtual void SendActivationDamageEvents(DataDrivenAbilityEvent e)
    {
        PooledList<GameUnit> keysToRemove = PooledList<GameUnit>.Get();
        foreach (var pair in activationDamage)
        {
            pair.Value.values.RemoveAll(RemoveEmptyStatTypes);
        }
        activationDamage.RemoveAll(RemoveEmptyActivationDictionaries);

        foreach (var pair in activationDamage)
        {
            if (pair.Value.triggerEvent == e)
            {
                keysToRemove.Add(pair.Key);
                pair.Key.RPC(NetRPCMethod.Damage_GameUnit, pair.Value);
            }
        }

        for (int index = 0; index < keysToRemove.Count; index++)
        {
            activationDamage.Remove(keysToRemove[index]);
        }
        keysToRemove.ReturnToPool();
    }
    #endregion IDataDrivenAbility

    //##################
    // Ability Lifecycles
    //##################

    #region Ability_Lifecycles
    public virtual void SetData(DataDrivenAbility data, int slot, LootedItem item)
    {
        // Assigns data, slot and item, then enters NOT_READY. lastCast is set in the past using
        // the base cooldown, so with no cooldown perks 1 second of cooldown is left: a 10-second
        // cooldown gives lastCast = now - 9.
        abilityData = data;
        lastCast = Time.time - abilityData.abilityCooldown + 1f;
        assignedSlot = slot;
        associatedItem = item;
        // Effects are set up before NOT_READY is entered, because its OnReloadPlay event plays
        // through them.
        SetupVisualEffects();

        stateMachine.ChangeState(AbilityState.NOT_READY);

        abilityName = abilityData.ToString();
        delegateTag = GetInstanceID().ToString();

        // Fills the magazine for abilities that use one.
        InitializeSpecialBehaviors();

        if(unit)
        {
            // RemainingFlatHealth starts at max health, so health thresholds have a value before
            // any health change arrives.
            SetTrackedValue(DataDrivenAbilityEligibleCondition.RemainingFlatHealth, unit.maxHealth);
            if (!firedInitializationEvents)
            {
                // The flag is checked inside the listener too, because SetData can add more than
                // one listener before the unit initializes; only the first to run fires the
                // events.
                unit.OnGameUnitInitialized.AddListener(delegate (GameUnit gu)
                {
                    if (!firedInitializationEvents)
                    {
                        firedInitializationEvents = true;
                        ProcessIncomingEvent(DataDrivenAbilityEvent.OnOwnerAwake);
                        if (HasBehavior(DataDrivenAbilityBehavior.ItemAbility))
                        {
                            ProcessIncomingEvent(DataDrivenAbilityEvent.OnItemEquipped);
                        }
                    }
                });
            }
            // Selection doesn't update on its own, so register the controllable ability after a short delay
            ThreadedDelegate.ExecuteDelayed(0.1f, delegate ()
            {
                // The ability is registered only if the player's selected unit is also the
                // globally selected unit.
                if(HasBehavior(DataDrivenAbilityBehavior.ControllableItemAbility) && unit && unit.owningPlayer != null)
                {
                    var selectedUnitInstanceId = unit.owningPlayer.GetProperty<int>(PlayerProperty.SELECTED_UNIT_INSTANCE_ID);
                    GameUnit selectedUnit = null;
                    if (GameUnit.units.TryGetValue(selectedUnitInstanceId, out selectedUnit))
                    {
                        if( GameUnit.selectedUnit == selectedUnit)
                        {
                            selectedUnit.controllableAbilities.Add(this);
                        }
                    }
                }
            });
        }
    }
    /// <summary>
    /// Sets lastCast so exactly additionalCooldown seconds remain (none when it is zero or
    /// negative): 1 leaves 1 second.
    /// </summary>
    public virtual void ResetCooldown(float additionalCooldown = 0)
    {
        lastCast = Time.time - cooldown + additionalCooldown;
    }
    #endregion Ability_Lifecycles

    //##################
    // Lifecycles + Bind
    //##################

    #region Lifecycles_and_Bind
    protected virtual void Awake()
    {
        // Runs once per component: caches the sorting delegates, the curve sampler, the lock key
        // and the handler table. forceActiveState starts true so readiness is not blocked by
        // default.
        InitializeSortingFunctions();
        getCurveFunc = (DataDrivenAbilityCurve curve) => { return SampleCurve(curve); };
        mLockMovementString = string.Format("{0}_{1}", DataDrivenAbilityBehavior.MovementLockedException, GetInstanceID());
        forceActiveState = true;

        // Every action type the data can contain needs an entry here. An unregistered type reaches
        // ProcessAbilityAction's error log and does nothing.
        abilityActions = PooledDictionary<Type, Action<DataDrivenAbilityActionBase>>.Get(20);
        abilityActions.Add(typeof(DataDrivenAbilityActionApplyModifier), DataDrivenAbilityActionApplyModifierHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionRemoveModifier), DataDrivenAbilityActionRemoveModifierHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionSpawnUnit), DataDrivenAbilityActionSpawnUnitHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionDelayedAction), DataDrivenAbilityActionDelayedActionHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionLookAt), DataDrivenAbilityActionLookAtHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionSetTargets), DataDrivenAbilityActionSetTargetsHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionDelayedAnimationAction), DataDrivenAbilityActionDelayedAnimationActionHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionCreateModifierArea), DataDrivenAbilityActionCreateModifierAreaHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionTeleportUnit), DataDrivenAbilityActionTeleportUnitHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionChargeMovement), DataDrivenAbilityActionChargeMovementHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionDodgeUnit), DataDrivenAbilityActionDodgeUnitHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionAddMovementLock), DataDrivenAbilityActionAddMovementLockHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionRemoveMovementLock), DataDrivenAbilityActionRemoveMovementLockHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionAnimationParameterAction), DataDrivenAbilityActionAnimationParameterActionHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionSwapSkin), DataDrivenAbilityActionSwapSkinHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionSwapAbility), DataDrivenAbilityActionSwapAbilityHandler);
        abilityActions.Add(typeof(DataDrivenAbilityActionDebugLog), DataDrivenAbilityActionDebugLogHandler);
    }
    protected virtual void OnEnable()
    {
        // Cached Objects
        trackedEligibility = PooledDictionary<DataDrivenAbilityEligibility, float>.Get();
        curves = PooledDictionary<DataDrivenAbilityCurve, AnimationCurve>.Get();
        firedEvents = PooledList<DataDrivenAbilityEvent>.Get();
        projectileProperties = PooledList<VisualEffects.ProjectileProperties>.Get();
        activationDamage = PooledDictionary<GameUnit, AbilityDamage>.Get();

        // Without a GameUnit on the object, the component disables itself before subscribing to
        // anything.
        unit = GetComponent<GameUnit>();
        if (unit == null)
        {
            GLog.LogError(GLogCategory.ABILITY, "No unit found for ability");
            enabled = false;
            return;
        }

        // Add subscription events
        Game.Subscribe(GameEvent.GameUnitHealthChanged, OnGameUnitHealthChanged);
        Game.Subscribe(GameEvent.GameUnitDied, OnGameUnitDied, this);
        Game.Subscribe(GameEvent.GameUnitRevived, OnGameUnitRevived, this);
        unit.OnUnitBeganMoving.AddListener(OnGameUnitBeganMoving);
        unit.OnUnitDestinationReached.AddListener(OnGameUnitDestinationReached);
        unit.OnUnitTeleport.AddListener(OnGameUnitTeleported);
        // The state machine and partner list must exist before SetData, which changes state right
        // away.
        SetupStateMachine();
        unit.RecacheAbilities();

        // Debug log actions are stripped from the ability data when the component is enabled.
        // AddComponent enables it before SetData gives it its data.
        if (abilityData != null)
            abilityData.callbacks.RemoveAll(delegate (DataDrivenAbilityActionCallback cb)
            {
                return cb.callback is DataDrivenAbilityActionDebugLog;
            });
    }
    protected virtual void OnDisable()
    {
        // Undoes OnEnable: unsubscribes, detaches the unit listeners, resets per-cast context,
        // returns the pooled collections and cancels tagged routines.
        Game.UnsubscribeAll(this);
        if (unit)
        {
            unit.OnUnitBeganMoving.RemoveListener(OnGameUnitBeganMoving);
            unit.OnUnitDestinationReached.RemoveListener(OnGameUnitDestinationReached);
            unit.OnUnitTeleport.RemoveListener(OnGameUnitTeleported);
            unit.RecacheAbilities();
        }

        // This will clear the arrows in the editor
        lastCast = 0f;
        synergyTriggered = false;

        executingProjectile = null;
        getCastPoints = null;
        abilityWaitStartTime = 0f;
        projectileProperties.Clear();
        firedEvents.Clear();
        synergyEligibleUnits.ReturnToPool();

        // Return resources
        curves.ReturnToPool();
        trackedEligibility.ReturnToPool();
        activationDamage.ReturnToPool();
        projectileProperties.ReturnToPool();

        ThreadedDelegate.CancelAll(delegateTag);
    }
    protected virtual void OnDestroy()
    {
        // Releases what exists once per component: the handler table made in Awake, the effect
        // clones and the state machine.
        abilityActions.ReturnToPool();
        for (int index = 0; index < visualEffects.Count; index++)
        {
            Destroy(visualEffects[index]);
        }
        stateMachine.Dispose();
        stateMachine = null;
    }
    protected virtual void SetupVisualEffects()
    {
        // Runs only while no effects exist, so repeated SetData calls keep the first set. Synergy
        // abilities get the shared synergy effects first.
        if (visualEffects.Count > 0)
        {
            return;
        }

        string prefabPath = string.Empty;
        // Get the default visual effect if there is one
        GameObject abilityEffects = null;

        if (isSynergyAbility)
        {
            abilityEffects = AssetLoader.Load<GameObject>("Miscellaneous/Effects/SynergyEffects");
            VisualEffects vfx = abilityEffects.GetComponent<VisualEffects>();
            if (vfx)
            {
                vfx = vfx.Clone(mGameObject);
                vfx.assignedAbility = this;
                visualEffects.Add(vfx);
            }
        }

        // A vfxPrefabOverride of 0 or more replaces the ability id when looking up the effect
        // prefab. With no mapping for that id, the method stops without logging.
        int effectId = abilityData.vfxPrefabOverride > -1 ? abilityData.vfxPrefabOverride : abilityData.id;
        if (!AssetLoader.GameAssetMap.abilityEffects.ContainsKey(effectId))
        {
            return;
        }

        prefabPath = AssetLoader.GameAssetMap.abilityEffects[effectId];
        abilityEffects = AssetLoader.Load<GameObject>(prefabPath);

        if (abilityEffects)
        {
            VisualEffects vfx = abilityEffects.GetComponent<VisualEffects>();
            if (vfx)
            {
                vfx = vfx.Clone(mGameObject);
                vfx.assignedAbility = this;
                visualEffects.Add(vfx);
            }
            else
            {
                GLog.LogWarningFormat(GLogCategory.ABILITY, "No VisualEffects script on vfx prefab at path {0}", prefabPath);
            }
        }
        else
        {
            GLog.LogWarningFormat(GLogCategory.ABILITY, "No ability vfx prefab for ability at path {0}", prefabPath);
        }
    }

    // Update and Message Processing
    protected virtual void Update()
    {
        // Nothing runs until SetData supplies data.
        if(abilityData != null)
        {
            stateMachine.UpdateStateMachine();
            // calculating these every frame might be too expensive
            for (int index = 0; index < abilityData.eligibilityRequirements.Count; index++)
            {
                var condition = abilityData.eligibilityRequirements[index].condition;
                // TargetCountInRange is refreshed every frame by running the default targeter once
                // per such requirement, which includes any lock-on that targeter applies.
                if (condition == DataDrivenAbilityEligibleCondition.TargetCountInRange)
                {
                    var targets = GetTargets(abilityData.defaultTargeter, null);
                    SetTrackedValue(DataDrivenAbilityEligibleCondition.TargetCountInRange, targets.Count);
                    targets.ReturnToPool();
                }
            }
        }
    }
    #endregion Lifecycles_and_Bind

    #region Overheat
    private void UpdateOverheat()
    {
        // Each activation adds OverHeatRate, clamped to 0..1. A rate of 0.3 reaches the cap on the
        // fourth activation (0.3, 0.6, 0.9, then 1.0). Restarting the coroutine restarts the
        // pre-overheat delay on every activation.
        overheatValue += GetSpecialData(DataDrivenAbilitySpecialDataType.OverHeatRate);
        overheatValue = Mathf.Clamp01(overheatValue);

        if (overheatRoutine != null)
        {
            StopCoroutine(overheatRoutine);
        }
        overheatRoutine = StartCoroutine(OverheatDissipation());
    }
    private IEnumerator OverheatDissipation()
    {
        // Below the cap it waits preOverheatDelay, then drains preOverheatRate per second. On
        // reaching 1 from the pre phase it records lastOverheatTime, waits postOverheatDelay, then
        // drains postOverheatRate per second until empty. A post rate of 0.5 empties a full value
        // in about 2 seconds after the delay.
        if (overheatValue < 1f && preOverheatDelay > 0)
        {
            overheatState = OverheatState.PRE_OVERHEAT_DELAY;
            yield return Yielders.Seconds(preOverheatDelay);
        }
        overheatState = OverheatState.PRE_OVERHEAT_DISSIPATION;
        while (overheatValue > 0f)
        {
            // Any positive additive OverheatLockDuration modifier empties the heat at once and
            // ends the coroutine.
            if (unit.GetAdditiveStatModifiers(UnitStatType.OverheatLockDuration) > 0f)
            {
                overheatValue = 0f;
                break;
            }

            if (overheatValue >= 1f)
            {
                switch (overheatState)
                {
                    case OverheatState.PRE_OVERHEAT_DISSIPATION:
                    {
                        lastOverheatTime = Time.time;
                        if (postOverheatDelay > 0)
                        {
                            overheatState = OverheatState.POST_OVERHEAT_DELAY;
                            yield return Yielders.Seconds(postOverheatDelay);
                        }
                        overheatState = OverheatState.POST_OVERHEAT_DISSIPATION;
                        // The first post-overheat step takes the value below 1, so on later frames
                        // the lower branch continues draining in POST_OVERHEAT_DISSIPATION.
                        overheatValue -= postOverheatRate * Time.deltaTime;
                    }
                    break;
                    default:
                    {
                    }
                    break;
                }
            }
            else
            {
                switch (overheatState)
                {
                    case OverheatState.PRE_OVERHEAT_DISSIPATION:
                    {
                        overheatValue -= preOverheatRate * Time.deltaTime;
                    }
                    break;
                    case OverheatState.POST_OVERHEAT_DISSIPATION:
                    {
                        overheatValue -= postOverheatRate * Time.deltaTime;
                    }
                    break;
                }
            }

            // Clamped every step, so a large rate or frame time stops at 0 and the loop ends.
            overheatValue = Mathf.Clamp01(overheatValue);
            yield return null;
        }

        overheatState = OverheatState.PRE_OVERHEAT_DISSIPATION;
    }
    #endregion Overheat

    #region Regenerating_Magazine
    private void UpdateRegeneratingMagazine()
    {
        // Each activation spends one round, never going below 0, and restarts the refill delay.
        regenMagAmmo.value--;
        regenMagAmmo.value = Mathf.Clamp(regenMagAmmo, 0, regenMagMaxAmmo);
        RestartRegenMagTimer();
    }
    private void RestartRegenMagTimer()
    {
        // A running coroutine reads the new time on its next check, so a shot fired during
        // refilling postpones the next round.
        regenMagLastAmmoReload = Time.time + reloadDelay;
        if (regenRoutine == null)
        {
            regenRoutine = StartCoroutine(RegenerateMagazine());
        }
    }
    private IEnumerator RegenerateMagazine()
    {
        // Adds one round each time regenMagSpeed has passed since regenMagLastAmmoReload, until
        // the magazine is full; a positive Resupply stat fills it at once. With speed 0.4 after a
        // shot, rounds arrive at 1.4 seconds and then every 0.4 seconds.
        while ((int)regenMagAmmo < regenMagMaxAmmo)
        {
            if (unit.GetStatValue(UnitStatType.Resupply) > 0)
            {
                regenMagAmmo.value = regenMagMaxAmmo;
                break;
            }

            while (Time.time - regenMagLastAmmoReload < regenMagSpeed)
            {
                yield return null;
            }
            regenMagAmmo.value++;

            // After a round the reference moves to now only if it is not in the future, so a
            // reload delay set by a shot during the wait is kept.
            if(regenMagLastAmmoReload <= Time.time)
            {
                regenMagLastAmmoReload = Time.time;
            }
        }
        regenRoutine = null;
    }
    #endregion Regenerating_Magazine

    #region Special_Behaviors
    private void InitializeSpecialBehaviors()
    {
        // The magazine starts full; abilities without RegeneratingMagazine leave regenMagAmmo
        // null.
        if (HasBehavior(DataDrivenAbilityBehavior.RegeneratingMagazine))
        {
            regenMagAmmo = new ObservedValue<int>(regenMagMaxAmmo);
        }
    }
    private void UpdateSpecialBehaviors()
    {
        // Called on every entry to ACTIVE, so each activation costs heat and a round, not each
        // projectile or hit.
        if (HasBehavior(DataDrivenAbilityBehavior.OverHeat))
        {
            UpdateOverheat();
        }
        if (HasBehavior(DataDrivenAbilityBehavior.RegeneratingMagazine))
        {
            UpdateRegeneratingMagazine();
        }
    }
    #endregion Special_Behaviors
    #endregion
}
