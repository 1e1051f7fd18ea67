/*
 * Runs the lifecycle of a networked game unit, plus state that all units share. Data is cached
 * once in OnEnable; Update then retries OnInit until it succeeds, with at most five inits per
 * frame across all units, and more than ten failures trigger a network destroy. OnInit enables
 * each subsystem and registers the unit in the static units map and the allUnits snapshot, which
 * OnDisable undoes. A background thread turns the snapshot into blob-shadow geometry that the
 * first unit in the snapshot uploads each frame. Shader changes go through timed material commands
 * that UpdateSkinMaterial applies and expires.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

using DG.Tweening;
using InControl;

using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;
using Newtonsoft.Json;

using Pathfinding;

using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(AstarAgent))]
public partial class GameUnit : NetServiceCachedMonoBehaviour, IAbilityTargetable
{
    #region Static Properties

    /// <summary>
    /// Registry of initialized units keyed by network view id. OnInit adds or replaces the entry
    /// and OnDisable removes it, and the allUnits snapshot is rebuilt from it after each change.
    /// </summary>
    public static Dictionary<int, GameUnit> units = new Dictionary<int, GameUnit>();
    /// <summary>
    /// Non-NPC units, added in OnInit and removed in OnDisable. Revive logic uses it to tell player
    /// units from NPCs.
    /// </summary>
    public static HashSet<GameUnit> playerUnits = new HashSet<GameUnit>();
    /// <summary>
    /// Snapshot of units.Values, rebuilt whenever a unit initializes or is disabled. The shadow
    /// thread reads it under lock(allUnitsLock).
    /// </summary>
    private static GameUnit[] allUnits = new GameUnit[0];
    /// <summary>
    /// Held while the main thread replaces the snapshot and while the shadow thread filters it, so
    /// the thread does not read a half-filled array.
    /// </summary>
    private static readonly object allUnitsLock = new object();

    /// <summary>
    /// The locally controlled unit, and it may be null. SetTeam, ShouldShowLocalizedVFX and
    /// OnGameModeEnded compare other units against it.
    /// </summary>
    public static GameUnit selectedUnit { get; protected set; }

    public static bool useHighContrastDebug;
    public static bool showDebugInGame;

    /// <summary>
    /// Compares stat types by value and hashes them by their integer value, for use by the
    /// statValues dictionary.
    /// </summary>
    protected static IEqualityComparer<UnitStatType> statComparer = Comparers.Create<UnitStatType>(
        (x, y) => x == y,
        (x) => (int)x
    );    
    
    /// <summary>
    /// Latest blob-shadow geometry, published by the shadow thread through SetShadowArrays and read
    /// by UpdateShadows. The four arrays start empty, so UpdateShadows clears the mesh until a
    /// build arrives.
    /// </summary>
    private static Vector3[] shadowVerts = new Vector3[0];
    private static int[] shadowTris = new int[0];
    private static Vector2[] shadowUVs = new Vector2[0];
    private static Color32[] shadowColors = new Color32[0];

    /// <summary>
    /// Inits performed this frame by all units together. Update stops calling OnInit once this
    /// reaches maxInitsPerFrame, and LateUpdate resets it to zero.
    /// </summary>
    private static int initsThisFrame = 0;

    private static readonly StringBuilder infoBuilder = new StringBuilder();
    
    #endregion

    #region Control Inspector Properties

    /// <summary>
    /// -1 lets SetTeam pick the layer from the team; any other value is applied as the layer
    /// whatever the team is.
    /// </summary>
    public int forcedLayer = -1;
    
    [EnumFlags] public Team team;
    /// <summary>
    /// Every state flag, dodging included. EnableAllStates and ResetStateMachines restore
    /// enabledStates to this value, so they also allow dodging, which the field default below
    /// leaves out.
    /// </summary>
    [ReadOnly] public static GameUnitState allStates = GameUnitState.intro
                                                       | GameUnitState.idle
                                                       | GameUnitState.moving
                                                       | GameUnitState.ability
                                                       | GameUnitState.dead
                                                       | GameUnitState.dodging
                                                       | GameUnitState.stunned
                                                       | GameUnitState.interacting;
    
    /// <summary>
    /// Directions from which Damage resists harmful hits. It is set over the network through
    /// SetImmunityDirections.
    /// </summary>
    [EnumFlags] public UnitDirection immuneDirections;
    /// <summary>
    /// Mask that SwitchState checks before changing state. Stun, death and the end of a game mode
    /// narrow it, and EnableStateMachine widens it to every bit.
    /// </summary>
    [EnumFlags] public GameUnitState enabledStates = GameUnitState.intro
                                                       | GameUnitState.idle
                                                       | GameUnitState.moving
                                                       | GameUnitState.ability
                                                       | GameUnitState.dead
                                                       | GameUnitState.stunned
                                                       | GameUnitState.interacting;

    /// <summary>
    /// A dataID. When the selected unit has this dataID, OnGameModeEnded treats this unit as the
    /// victory host, and OnInit subscribes to GameModeEnded with -100 instead of 0 as the last
    /// argument.
    /// </summary>
    public int forceVictoryTarget = -1;
    /// <summary>
    /// Read by the shadow thread to decide whether this unit gets a blob-shadow quad; SetShadows
    /// changes it.
    /// </summary>
    public bool blobShadow = true;

    protected int updaterIndex = -1;
    #endregion

    #region Protected Member Variables

    /// <summary>
    /// One key per active Stun call, with duplicates allowed. isStunned is true while the list is
    /// not empty.
    /// </summary>
    protected List<String> stuns = new List<String>();

    /// <summary>
    /// Set on the first Die call so that the rest of Die runs once; EnableCombat clears it.
    /// </summary>
    protected bool isDying;
    protected HPBar mHPBar;

    /// <summary>
    /// Time.time after which Update runs the next RegenTick. Damage pushes it three seconds ahead
    /// on each hit.
    /// </summary>
    protected float regenTickTime;

    #endregion

    #region Data Properties

    [UnitData] public int dataID;
    public List<GameUnitDataDrivenAbility> abilities = new List<GameUnitDataDrivenAbility>();
    public List<GameUnitDataDrivenAbility> controllableAbilities = new List<GameUnitDataDrivenAbility>();

    public bool ignoreData;

    public List<LootedItem> equippedItems;

    /// <summary>
    /// Applied stat modifiers keyed by id. Damage reads Shield entries from here, and GetInfo lists
    /// them all.
    /// </summary>
    protected List<KeyValuePair<Guid, DataDrivenAbilityModifierProperty>> modifiers = new List<KeyValuePair<Guid, DataDrivenAbilityModifierProperty>>();
    protected Dictionary<UnitStatType, float> statValues = new Dictionary<UnitStatType, float>(statComparer);
    #endregion

    #region Skin Rendering Variables

    private static MeshFilter shadowMesh;
    /// <summary>
    /// Two meshes that UpdateShadows alternates by frame parity, so the mesh being written is not
    /// the one assigned in the previous frame.
    /// </summary>
    private static Mesh[] doubleBufferedMeshes;
    private static Vector3[] quadVerts;
    private static int[] quadTris;
    private static Vector2[] quadUvs;
    /// <summary>
    /// One shadow thread serves all units. EnableEffects starts it when this is null, and the
    /// thread sets it back to null when it exits.
    /// </summary>
    private static Thread shadowUpdateThread;
    /// <summary>
    /// The unit that last ran UpdateShadows. The shadow thread publishes through SetShadowArrays on
    /// this unit, so the publish and the upload lock the same object.
    /// </summary>
    private static GameUnit shadowUpdateObject;
    
    [Tooltip("Fires the Summon module")] public VisualEffects spawnEffect;
    [Tooltip("Fires the Damage module")] public VisualEffects damageEffect;
    [Tooltip("Fires the Execute module")] public VisualEffects deathEffect;
    [Tooltip("Works only with animation event effects")] public VisualEffects[] genericEffects;

    [HideInInspector] public Transform skin;
    [HideInInspector] public Vector3 originalSkinScale;
    [HideInInspector] public Room room;
    [HideInInspector] public StateAnimator mAnimator;

    /// <summary>
    /// Replacement skin set by SwapSkin; it is recycled when SwapSkin restores the original skin.
    /// </summary>
    protected Transform overrideSkin;
    protected int respawns;
    /// <summary>
    /// Pending delay that marks the unit invisible; null when no delay is running.
    /// </summary>
    protected ThreadedDelegate.CancelableRoutine visibilityTimer;
    protected bool mHasAnimator;
    /// <summary>
    /// Counts exceptions thrown by OnInit; OnEnable resets it.
    /// </summary>
    protected int mInitializationFailures;
    protected GameUnitHUD unitHUD;

    protected Material skinMaterial;
    protected Transform mLightProbeAnchor;
    protected VisualEffects mShipEffect;
    protected Tweener mDamageScaleTweener;
    protected Tweener mDamageShakeTweener;
    /// <summary>
    /// Timed shader property changes. The list comes from a pool in EnableEffects and goes back in
    /// DisableEffects.
    /// </summary>
    protected PooledList<MaterialCommand> materialCommands;
    /// <summary>
    /// Last tint color applied to the skin. The shadow thread copies its alpha into this unit's
    /// shadow vertices.
    /// </summary>
    protected Color mTintColor = mDefaultShaderColor;
    /// <summary>
    /// Keeps EnableEffects from cloning the effect components more than once.
    /// </summary>
    protected bool mVisualEffectsCloned;
    #endregion

    #region Unity Event Messages

    public UnityEvent OnEventsReset;

    [HideInInspector] public GameUnitEvent OnGameUnitInitialized;
    [HideInInspector] public GameUnitEvent OnUnitDisabled;

    [HideInInspector] public GameUnitStatEvent OnStatValueChanged;
    [HideInInspector] public GameUnitEvent OnUnitDied;
    [HideInInspector] public GameUnitHealthEvent OnUnitHealthChanged;

    [HideInInspector] public GameUnitEvent OnUnitBeganMoving;
    [HideInInspector] public GameUnitEvent OnUnitDestinationReached;
    [HideInInspector] public GameUnitMovementEvent OnUnitTeleport;
    #endregion

    #region NavMesh Properties

    [HideInInspector] public Transform rootBone;

    public bool carveNavmesh;

    /// <summary>
    /// Position used by GetRange and by the shadow thread to place the shadow quad.
    /// </summary>
    protected Vector3 cachedPosition;
    /// <summary>
    /// The shadow quad's side length is twice this value.
    /// </summary>
    protected float tsRadius;
    protected float tsHeight;
    protected bool dbNavObstacle;
    protected int raycastOffset;
    protected NavmeshCut mNavMeshCut;
    #endregion

    #region Focus Properties

    private Queue<GameUnitDataDrivenAbility> abilityQueue = new Queue<GameUnitDataDrivenAbility>();
    private float mFocusTimeout;

    #endregion

    #region AnimMovement Properties

    Vector3 animMoveCachedForward;

    #endregion
    
    #region Networking Properties

    private const string NET_STATE = "GameUnit.SYNCSTATE";
    private const string NET_LEVEL = "GameUnit.level";
    private const string NET_HEALTH = "GameUnit.health";
    private const string NET_IMMUNE = "GameUnit.isImmune";
    private const string NET_CARVE = "GameUnit.carveNavmesh";
    private const string NET_WALKABLE = "GameUnit.walkableMask";
    private const string NET_TEAM = "GameUnit.team";

    /// <summary>
    /// Version stamped on each outgoing sync state. Receivers drop states older than the last one
    /// they accepted.
    /// </summary>
    private uint syncStateVersion;
    /// <summary>
    /// Last network id read from the NetView, so id still returns a value once the view is gone.
    /// </summary>
    private int mStoredId;
    
    /// <summary>
    /// Most recent accepted sync state; UpdateRemoteState eases toward its cached position and
    /// rotation.
    /// </summary>
    GameUnitSyncState lastRecievedSyncState;
    Vector3 lastRecievedSyncStatePos;
    Vector3 lastRecievedSyncStateForward;
    Quaternion lastRecievedSyncStateRot;

    /// <summary>
    /// Treats two states as equal only when both are non-null and Equals agrees, so a null on
    /// either side counts as a change.
    /// </summary>
    private static Func<GameUnitSyncState, GameUnitSyncState, bool> syncStateComparer = (x, y) => x != null && y != null && x.Equals(y);
    #endregion

    #region Constants

    /// <summary>
    /// Names of the shader properties used by the tint helpers, followed by keys for movement
    /// locks.
    /// </summary>
    public const string mTintProperty = "_Tint",
                        mRedTintProperty = "_RedTint",
                        mGreenTintProperty = "_GreenTint",
                        mBlueTintProperty = "_BlueTint",

                        MoveLock_Knockback = "Knockback",
                        MoveLock_Stun = "Stun",
                        MoveLock_Dodge = "Dodge",
                        MoveLock_Slide = "Slide",
                        MoveLock_Animation = "AnimationMoveLock";

    /// <summary>
    /// Tint the skin returns to when no material command is active. EnableEffects also flashes to
    /// this color.
    /// </summary>
    public static Color mDefaultShaderColor = Color.black;
    /// <summary>
    /// Seconds between regeneration ticks.
    /// </summary>
    private const float regenTickRate = 1.0f;
    private const int maxInitsPerFrame = 5;
    #endregion

    #region Initiation/Destruction

    /// <summary>
    /// Names the unit for debug output as [instanceId] dataName. It converts a NavMeshAgent into an
    /// AstarAgent when no agent is cached, and makes sure a NetView exists before components are
    /// recached.
    /// </summary>
    protected virtual void Awake()
    {
        debugName = string.Format("[{0}] {1}", GetInstanceID(), data.name);

        if (mAgent == null)
        {
            NavMeshAgentToAstarAgent();
        }

        this.GetOrAdd<NetView>();
        RecacheComponents();
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Brings the unit to life; Update calls it until it succeeds, and Revive calls it again. The
    /// order matters: cached data first, then data, combat, networking, interaction, skin and AI.
    /// The state machines are reset, widening enabledStates, before the intro state is requested.
    /// If a step throws, Update logs it and retries on a later frame with isInitialized still
    /// false, and the steps after the throw, registration included, have not run.
    /// </summary>
    protected virtual void OnInit()
    {
        if (isInitialized)
            return;

        if (mAnimator == null)
        {
            mAnimator = GetComponent<StateAnimator>();
        }

        // respawns goes up once per OnInit, so a value of zero marks a player unit's first
        // initialization. That first run broadcasts CharacterDeployed and may select the unit.
        var spawnedFirstTime = false;
        if (!data.npc)
        {
            playerUnits.Add(this);
            if (respawns == 0)
                spawnedFirstTime = true;
        }

        // Does nothing when OnEnable already cached the data.
        InitializeCachedData();
        EnableData();
        EnableCombat();
        EnableNetworking();
        EnableInteraction();
        SpawnUnitSkin();
        EnableAI();
        ResetStateMachines();
        SwitchState(GameUnitState.intro);

        ++respawns;

        // Registers under the network id, replacing any unit already stored for that id.
        units.AddOrUpdate(id, this);

        // Rebuilds the snapshot from the registry; the previous array goes back to the
        // AllocatedArray pool.
        lock (allUnitsLock)
        {
            AllocatedArray<GameUnit>.Return(allUnits);
            allUnits = AllocatedArray<GameUnit>.Get(units.Count);
            var i = 0;
            foreach (var unit in units)
            {
                allUnits[i] = unit.Value;
                ++i;
            }
        }
        // Recaches because the steps above can add components, such as the collider, the rigidbody
        // and the skin.
        RecacheComponents();

        // Re-added on each init because OnDisable removes every runtime listener through
        // ResetEvents.
        OnUnitHealthChanged.AddListener(CreateDamageEffect);
        OnUnitDied.AddListener(CreateDeathEffect);

        OnGameUnitInitialized.Invoke(this);
        Game.Subscribe(GameEvent.GameModeEnded, OnGameModeEnded, this, forceVictoryTarget > -1 ? -100 : 0);
        Game.Subscribe(GameEvent.QuickChatMsgSent, OnQuickChatMsgSent, this);
        Game.BroadcastMessage(GameEvent.GameUnitInitialized).SetData(this);
        if (spawnedFirstTime)
        {
            // fire when a unit has spawned for the first time
            Game.BroadcastMessage(GameEvent.CharacterDeployed).SetData(this);

            // Auto-selects only when nothing is selected yet and the unit is locally owned and not
            // a bot.
            if (selectedUnit == null && !isBot && isOwner)
                Select();
        }

        if (!data.npc)
        {
            // Only player units get a HUD, and ShowQuickChatMsg uses it.
            unitHUD = Instantiate<GameUnitHUD>(Resources.Load<GameUnitHUD>("UI/GameUnitHUD"));
            unitHUD.transform.SetParent(this.transform, false);
        }

        isVisible = true;
        isInitialized = true;
        // Counted against maxInitsPerFrame; LateUpdate resets the count.
        initsThisFrame++;
    }

    /// <summary>
    /// Runs once per object. It sets data from dataID and enables the state machine, movement and
    /// effects, and isCached blocks reruns on later OnEnable calls. OnDestroy undoes it.
    /// </summary>
    protected virtual void InitializeCachedData()
    {
        if (isCached)
        {
            return;
        }

        SetData(dataID);
        EnableStateMachine();
        EnableMovement();
        EnableEffects();
        isCached = true;
    }

    protected virtual void OnEnable()
    {
        InitializeCachedData();

        // A fresh enable gets a fresh budget of init attempts.
        mInitializationFailures = 0;
    }

    /// <summary>
    /// Tears down what OnInit set up. OnUnitDisabled fires before ResetEvents removes listeners, so
    /// subscribers still hear it, and subsystems are disabled only if OnInit had finished. Clearing
    /// isInitialized at the end makes Update run OnInit again after the next enable.
    /// </summary>
    protected virtual void OnDisable()
    {
        Game.Unsubscribe(GameEvent.QuickChatMsgSent, OnQuickChatMsgSent);
        OnUnitDisabled.Invoke(this);

        if (isInitialized)
        {
            DisableData();
            DisableCombat();
            DisableNetworking();
            DisableInteraction();
        }

        ResetEvents();

        // Unregisters the unit and rebuilds the snapshot so the shadow thread and targeting
        // queries stop seeing it. With no units left, the shadow thread's loop ends.
        units.Remove(id);
        playerUnits.Remove(this);
        lock (allUnitsLock)
        {
            allUnits = new GameUnit[units.Count];
            var i = 0;
            foreach (var unit in units)
            {
                allUnits[i] = unit.Value;
                ++i;
            }
        }
        
        RemoveUnitSkin();

        // With the last unit gone, the shared shadow mesh is detached so no stale shadows remain
        // drawn.
        if (units.Count == 0 && shadowMesh)
        {
            shadowMesh.sharedMesh = null;
        }

        if (visibilityTimer != null)
        {
            visibilityTimer.Cancel();
            visibilityTimer = null;
        }

        Game.UnsubscribeAll(this);
        isInitialized = false;
    }

    /// <summary>
    /// Pairs with InitializeCachedData and runs only if that caching happened.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (isCached)
        {
            DisableStateMachine();
            DisableMovement();
            DisableEffects();
        }
    }
    #endregion

    #region Update Events

    protected virtual void Update()
    {
        // Initialization is retried here each frame until OnInit completes. The rest of Update
        // does not run on a frame where OnInit throws or is deferred.
        if (!isInitialized)
        {
            // Once more than ten attempts have thrown, the next Update asks the network to destroy
            // the unit instead of trying again.
            if (mInitializationFailures > 10)
            {
                mNetworkView.RPC(NetRPCMethod.NetworkDestroy_NetView);
                return;
            }

            // Defers to a later frame once five units have initialized this frame.
            if (initsThisFrame >= maxInitsPerFrame)
                return;

            try
            {
                OnInit();
            }
            catch (Exception ex)
            {
                GLog.LogException(GLogCategory.GAME, ex);
                ++mInitializationFailures;
                return;
            }
        }

        // Only the first unit in the snapshot uploads shadow geometry, so the shared mesh is
        // updated once per frame.
        if (allUnits.Length > 0 && allUnits[0] == this)
        {
            UpdateShadows();
        }

        UpdateMovement();
        UpdateStateMachines();

        if (isVisible)
        {
            UpdateLightProbeAnchorPosition();
        }

        // Non-owners follow the latest received sync state.
        if (!isOwner)
            UpdateRemoteState();

        if (isSelected)
            UpdateInput();

        // Dead player units gather revive progress from nearby allies, and living units regenerate
        // once per regenTickRate. For example, a hit at t=10 sets regenTickTime to 13, so the next
        // tick comes on the first frame after 13 and the one after it about a second later.
        if (!isAlive)
        {
            if (!data.npc)
                ReviveAllyCheck();
        }
        else if (Time.time > regenTickTime)
        {
            regenTickTime = Time.time + regenTickRate;
            RegenTick();
        }
    }

    /// <summary>
    /// All LateUpdate calls come after all Update calls, so resetting here starts each frame with a
    /// zero init count.
    /// </summary>
    protected virtual void LateUpdate()
    {
        initsThisFrame = 0;
    }

    /// <summary>
    /// Ends the unit's life when a game mode ends, leaving only idle and dead enabled. The skins of
    /// the selected unit and the victory host are detached and left in the scene, so they survive
    /// the Destroy below; other skins go back to the recycler. The victory host plays Victory with
    /// animator culling off. If the host is not the selected unit, its skin is constrained to the
    /// selected unit's skin position, rotation and scale.
    /// </summary>
    protected virtual void OnGameModeEnded(GameMessage msg)
    {
        SwapSkin(null);
        enabledStates = GameUnitState.idle | GameUnitState.dead;
        if (isAlive)
        {
            SwitchState(GameUnitState.idle);
        }

        if (skin)
        {
            var isVictoryHost = selectedUnit != null && selectedUnit.dataID == forceVictoryTarget;
            if (this == selectedUnit || isVictoryHost)
            {
                if (isVictoryHost)
                {
                    if (mAnimator && mAnimator.currentAnimator)
                    {
                        mAnimator.currentAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                        mAnimator.SetBool(StateAnimator.Victory, true);
                    }

                    if (this != selectedUnit && selectedUnit && selectedUnit.skin)
                    {
                        var constraint = skin.GetOrAdd<TransformConstraint>();
                        constraint.target = selectedUnit.skin;
                        constraint.position = true;
                        constraint.rotation = true;
                        constraint.scale = true;
                    }
                }

                skin.parent = null;
                skin = null;
            }
            else
            {
                Recycler.Recycle(skin, true);
                skin = null;
            }
        }
        // The camera is frozen before the unit object is destroyed.
        GameCamera.Freeze();
        Destroy(mGameObject);
    }

    /// <summary>
    /// Finds or spawns the skin. An existing SkinnedMeshRenderer is walked up to the unit's direct
    /// child that holds it; otherwise AssetLoader spawns one. With unit/Model/Mesh, for example,
    /// the skin becomes Model.
    /// </summary>
    protected virtual void SpawnUnitSkin()
    {
        SkinnedMeshRenderer skinnedRenderer = null;
        if (skin == null)
        {
            skinnedRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
            if (skinnedRenderer)
            {
                skin = skinnedRenderer.transform;
                while (skin && skin.parent != mTransform)
                {
                    skin = skin.parent;
                }
            }
            else
            {
                var cloneSkin = AssetLoader.SpawnUnitSkin(this);
                if (cloneSkin)
                {
                    skin = cloneSkin.transform;
                }
            }
        }

        if (skin)
        {
            // The skin is moved to the default layer, then its scale is recorded and it is
            // centered on the unit.
            skin.gameObject.SetLayersRecursively(LayerMasks.Default);

            originalSkinScale = skin.localScale;
            skin.localPosition = Vector3.zero;
            
            if (mAnimator)
            {
                mAnimator.SetupAnimators();
            }

            // rootBone is the first direct child of the skin with no Renderer. If every child has
            // one, rootBone keeps its earlier value.
            for (int i = 0; i < skin.childCount; ++i)
            {
                if (skin.GetChild(i).GetComponent<Renderer>())
                    continue;

                rootBone = skin.GetChild(i);
                break;
            }

            if (skinnedRenderer)
            {
                skinnedRenderer.gameObject.GetOrAdd<OffscreenRendererBroadcaster>();
            }

            // Caches whether an animator exists; the state handlers check this flag instead of
            // mAnimator.
            mHasAnimator = mAnimator;
        }

        skin.SetAsFirstSibling();
    }

    /// <summary>
    /// Skipped while the game shuts down. The original skin is restored first so that the recycled
    /// object is the unit's own skin, its tweens are completed, and the damage tweeners are killed.
    /// The material commands are cleared and UpdateSkinMaterial runs once on the empty list. Then
    /// skinMaterial is dropped so the next skin's renderer material gets picked up.
    /// </summary>
    protected virtual void RemoveUnitSkin()
    {
        if (Game.isShuttingDown)
            return;

        SwapSkin(null);

        if (skin)
        {
            DOTween.Complete(skin);
            Recycler.Recycle(skin, true);
        }
        skin = null;

        if (mDamageShakeTweener != null)
        {
            mDamageShakeTweener.Kill();
            mDamageShakeTweener = null;
        }

        if (mDamageScaleTweener != null)
        {
            mDamageScaleTweener.Kill();
            mDamageScaleTweener = null;
        }

        materialCommands.Clear();
        UpdateSkinMaterial();
        skinMaterial = null;
    }

    /// <summary>
    /// Moves animation-event effects onto the skin. Each generic effect is cloned onto the skin
    /// object, the skin's AnimationEventForwarder is removed, and every VisualEffects component on
    /// the unit root is destroyed immediately.
    /// </summary>
    public void TransferVFXToSkin()
    {
        for (int i = 0; i < genericEffects.Length; ++i)
        {
            genericEffects[i].Clone(skin.gameObject);
        }

        var forwarder = skin.GetComponent<AnimationEventForwarder>();
        if (forwarder)
        {
            DestroyImmediate(forwarder);
        }

        var effects = GetComponents<VisualEffects>();
        for (int i = 0; i < effects.Length; ++i)
        {
            DestroyImmediate(effects[i]);
        }
    }

    /// <summary>
    /// Swaps in a skin or restores the original. Cached transforms on every VisualEffects are
    /// cleared first because the hierarchy they point at changes. With a new skin, the original is
    /// hidden and detached and the animator override points at the new skin's Animator; the new
    /// skin is not reparented here. With null, the original is snapped to the unit's pose,
    /// reparented and shown, and any override skin is recycled.
    /// </summary>
    public void SwapSkin(GameObject newSkin)
    {
        var effects = mGameObject.GetComponentsAndInChildren<VisualEffects>();
        for (int i = 0; i < effects.Length; ++i)
        {
            effects[i].ClearCachedTransforms();
        }

        if (skin && newSkin)
        {
            skin.gameObject.SetActive(false);
            skin.SetParent(null);
            if (mAnimator)
            {
                mAnimator.OverrideAnimator(newSkin.GetComponentInChildren<Animator>());
            }
            overrideSkin = newSkin.transform;
        }
        else if (skin)
        {
            skin.position = mTransform.position;
            skin.rotation = mTransform.rotation;
            skin.SetParent(mTransform);
            skin.gameObject.SetActive(true);
            if (mAnimator)
            {
                mAnimator.OverrideAnimator(null);
            }

            if (overrideSkin)
            {
                Recycler.Recycle(overrideSkin.gameObject, true);
                overrideSkin = null;
            }
        }
    }
    #endregion

    #region Blob Shadows

    /// <summary>
    /// Becoming visible cancels a pending hide, so isVisible goes false only after three seconds
    /// off screen without a break.
    /// </summary>
    protected virtual void OnBecameVisible()
    {
        isVisible = true;
        if (visibilityTimer != null)
        {
            visibilityTimer.Cancel();
            visibilityTimer = null;
        }
    }

    /// <summary>
    /// Starts or restarts the three-second delay that clears isVisible. While isVisible is false,
    /// Update skips the light-probe anchor.
    /// </summary>
    protected virtual void OnBecameInvisible()
    {
        if (visibilityTimer != null)
        {
            visibilityTimer.Restart();
        }
        else
        {
            visibilityTimer = ThreadedDelegate.ExecuteDelayed(3.0f, () =>
            {
                isVisible = false;
                visibilityTimer = null;
            });
        }
    }

    /// <summary>
    /// Publishes a finished build from the shadow thread. This method and UpdateShadows are both
    /// synchronized on the instance, and the thread calls this on shadowUpdateObject, which
    /// UpdateShadows sets to itself. A publish and an upload on that unit therefore do not
    /// interleave, and one upload gets all four arrays from the same build.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected virtual void SetShadowArrays(Vector3[] verts, int[] tris, Vector2[] uvs, Color32[] colors)
    {
        shadowVerts = verts;
        shadowColors = colors;
        shadowUVs = uvs;
        shadowTris = tris;
    }

    /// <summary>
    /// Uploads the latest shadow build into the shared mesh, creating the shared objects on first
    /// use.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected virtual void UpdateShadows()
    {
        // From now on the thread publishes through this unit.
        shadowUpdateObject = this;

        // The first call builds a quad template from Unity's Quad primitive, rotated 90 degrees
        // about X so it lies flat on the ground. It then creates a holder under LevelManager with
        // the shadow material and two empty meshes.
        if (shadowMesh == null)
        {
            var quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
            quadVerts = quad.GetComponent<MeshFilter>().sharedMesh.vertices;
            quadTris = quad.GetComponent<MeshFilter>().sharedMesh.triangles;
            quadUvs = quad.GetComponent<MeshFilter>().sharedMesh.uv;

            var rot = Quaternion.Euler(90, 0, 0);
            for (int i = 0; i < quadVerts.Length; ++i)
            {
                quadVerts[i] = rot * quadVerts[i];
            }
            Destroy(quad);

            var shadowsHolder = new GameObject("GameUnit_Shadows");
            shadowsHolder.transform.SetParent(LevelManager.Instance.transform);
            shadowMesh = shadowsHolder.AddComponent<MeshFilter>();
            shadowsHolder.AddComponent<MeshRenderer>().material = AssetLoader.Load<Material>("Miscellaneous/Effects/ShadowMaterial");

            doubleBufferedMeshes = new Mesh[2];
            doubleBufferedMeshes[0] = new Mesh
            {
                name = "doubleBufferedMeshes0"
            };
            doubleBufferedMeshes[1] = new Mesh
            {
                name = "doubleBufferedMeshes1"
            };
            shadowMesh.sharedMesh = doubleBufferedMeshes[0];
        }

        // With nothing to draw, both meshes are emptied and detached.
        if (shadowVerts.Length == 0)
        {
            doubleBufferedMeshes[0].Clear();
            doubleBufferedMeshes[1].Clear();
            shadowMesh.sharedMesh = null;
            return;
        }

        // Even frames write mesh 0 and odd frames write mesh 1.
        var index = Time.frameCount % 2 == 0 ? 0 : 1;
        /* Clear first to avoid errors for certain mobile devices */
        doubleBufferedMeshes[index].Clear();

        // Vertices go in before triangles because Unity rejects triangle indices that point past
        // the current vertex count.
        doubleBufferedMeshes[index].vertices = shadowVerts;
        doubleBufferedMeshes[index].triangles = shadowTris;
        doubleBufferedMeshes[index].uv = shadowUVs;
        doubleBufferedMeshes[index].colors32 = shadowColors;

        shadowMesh.sharedMesh = doubleBufferedMeshes[index];
    }

    /// <summary>
    /// Starts the single background thread that builds shadow geometry for all units.
    /// </summary>
    static void StartThreadedShadows()
    {
        shadowUpdateThread = new Thread(UpdateThreadedShadows);
        shadowUpdateThread.Start();
    }
    
    /// <summary>
    /// Shadow builder loop on a background thread. Each pass copies the blobShadow units out of the
    /// snapshot under the lock, builds one flat quad per unit outside the lock, publishes the
    /// arrays, then sleeps 32 ms. The loop ends when the snapshot is empty and clears
    /// shadowUpdateThread, so the next EnableEffects starts a new thread.
    /// </summary>
    static void UpdateThreadedShadows()
    {
        // Waits until the main thread has created the meshes and quad templates and a unit is in
        // the snapshot.
        while (doubleBufferedMeshes == null || allUnits.Length == 0)
        {
            Thread.Sleep(16);
        }

        var blobShadowUnits = new List<GameUnit>();

        var newShadowVerts = new Vector3[blobShadowUnits.Count * quadVerts.Length];
        var newShadowColors = new Color32[shadowVerts.Length];
        var newShadowUVs = new Vector2[blobShadowUnits.Count * quadUvs.Length];
        var newShadowTris = new List<int>();

        while (allUnits.Length > 0)
        {
            try
            {
                blobShadowUnits.Clear();
                lock (allUnitsLock)
                {
                    for (int i = 0; i < allUnits.Length; ++i)
                    {
                        if (allUnits[i].blobShadow)
                        {
                            blobShadowUnits.Add(allUnits[i]);
                        }
                    }
                }

                // New arrays are made on each pass because the previous ones were handed to the
                // main thread and may be assigned to a mesh.
                newShadowVerts = new Vector3[blobShadowUnits.Count * quadVerts.Length];
                newShadowColors = new Color32[newShadowVerts.Length];
                newShadowUVs = new Vector2[blobShadowUnits.Count * quadUvs.Length];
                newShadowTris.Clear();

                // addY is the index of the first vertex of the current unit's quad. With Unity's
                // four-vertex, six-index quad and three units, the second unit's triangles add 4
                // to each template index and the third's add 8, for 12 vertices and 18 indices.
                var addY = 0;
                for (int i = 0; i < blobShadowUnits.Count; ++i)
                {
                    var unit = blobShadowUnits[i];
                    var rot = Quaternion.identity;
                    // The quad side equals the unit's diameter: the template quad spans one unit,
                    // so a tsRadius of 0.5 gives a quad one unit wide.
                    var size = unit.tsRadius * 2;

                    for (int q = 0; q < quadTris.Length; ++q)
                    {
                        newShadowTris.Add(addY + quadTris[q]);
                    }

                    for (int q = 0; q < quadVerts.Length; ++q)
                    {
                        // Each vertex is scaled, placed at the unit's cached position and lifted
                        // 0.1 above it.
                        newShadowVerts[addY + q] = unit.cachedPosition + rot * (quadVerts[q] * size) + Vector3.up * 0.1f;
                    }

                    for (int q = 0; q < quadVerts.Length; ++q)
                    {
                        // The shadow color is black with the alpha of the unit's current tint.
                        newShadowColors[addY + q] = new Color(0, 0, 0, unit.mTintColor.a);
                    }

                    for (int q = 0; q < quadUvs.Length; ++q)
                    {
                        newShadowUVs[addY + q] = quadUvs[q];
                    }

                    addY += quadVerts.Length;
                }

                // Nothing is published until some unit has run UpdateShadows.
                if (shadowUpdateObject != null)
                {
                    shadowUpdateObject.SetShadowArrays(newShadowVerts, newShadowTris.ToArray(), newShadowUVs, newShadowColors);
                }
            }
            catch (Exception ex)
            {
                // A failed pass is logged, and the loop carries on after the usual sleep.
                Console.LogException(ex);
            }

            Thread.Sleep(32);
        }
        shadowUpdateThread = null;
    }
    #endregion

    #region Effects
    /// <summary>
    /// Sets up effect state for spawn and damage handling. It takes the command list from a pool,
    /// starts the shadow thread if none runs, plays the spawn effect and queues a 0.1-second flash
    /// to the default color. Prefab effect references are replaced by clones on this object once. A
    /// light-probe anchor is also created once, as an inactive empty object set as the probe anchor
    /// of every child renderer using light probes. Finally the unit listens for ability events.
    /// </summary>
    protected virtual void EnableEffects()
    {
        materialCommands = PooledList<MaterialCommand>.Get();
        if (shadowUpdateThread == null)
        {
            StartThreadedShadows();
        }

        CreateSpawnEffect();
        FlashShader(mDefaultShaderColor, 0.1f);

        if (!mVisualEffectsCloned)
        {
            if (spawnEffect)
            {
                spawnEffect = spawnEffect.Clone(mGameObject);
            }

            if (damageEffect)
            {
                damageEffect = damageEffect.Clone(mGameObject);
            }

            if (deathEffect)
            {
                deathEffect = deathEffect.Clone(mGameObject);
            }

            for (int i = 0; i < genericEffects.Length; ++i)
            {
                if (genericEffects[i])
                {
                    genericEffects[i] = genericEffects[i].Clone(mGameObject);
                }
            }

            mVisualEffectsCloned = true;
        }

        if (mLightProbeAnchor == null)
        {
            mLightProbeAnchor = Recycler.Instantiate(Game.emptyGameobject).transform;
            var renderers = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; ++i)
            {
                if (renderers[i].lightProbeUsage != UnityEngine.Rendering.LightProbeUsage.Off)
                {
                    renderers[i].probeAnchor = mLightProbeAnchor;
                }
            }
            mLightProbeAnchor.gameObject.SetActive(false);

            UpdateLightProbeAnchorPosition();
        }

        Game.Subscribe(GameEvent.GameUnitAbilityEvent, OnGameUnitAbilityEvent, this);
    }

    /// <summary>
    /// Runs from OnDestroy; the command list goes back to the pool here.
    /// </summary>
    protected virtual void DisableEffects()
    {
        OnUnitHealthChanged.RemoveListener(CreateDamageEffect);
        OnUnitDied.RemoveListener(CreateDeathEffect);

        materialCommands.ReturnToPool();
    }

    protected virtual void CreateSpawnEffect()
    {
        if (spawnEffect)
        {
            spawnEffect.ExecuteSequence(mGameObject, DataDrivenAbilityEvent.OnUnitExecuted, mTransform.position, mTransform, mTransform);
        }
    }

    /// <summary>
    /// Plays hit feedback for health changes. Only negative amounts count, so heals and the
    /// positive health passed by the maxHealth setter are ignored. The damage effect plays from the
    /// sender, or from the unit itself when there is no sender.
    /// </summary>
    protected virtual void CreateDamageEffect(GameUnit unit, GameObject sender, int amount)
    {
        if (amount >= 0)
            return;

        // gimme damage effects
        if (damageEffect)
        {
            damageEffect.ExecuteSequence(mGameObject, DataDrivenAbilityEvent.OnDamageTaken, 
                                         sender != null ? sender.transform.position : mTransform.position, 
                                         sender != null ? sender.transform : mTransform, 
                                         mTransform);
        }

        // hit skin
        if (skin && ShouldShowLocalizedVFX(unit, sender))
        {
            // The shake tween is built once and kept alive. Its kill and complete callbacks put
            // the skin back at local zero so a shake leaves no offset.
            if (mDamageShakeTweener == null)
            {
                mDamageShakeTweener = skin.DOShakePosition(0.5f, new Vector3(0.35f, 0, 0.35f), 40, 90.0f).SetAutoKill(false)
                                          .SetEase(Ease.OutQuad)
                                          .OnKill(() => skin.localPosition = Vector3.zero)
                                          .OnComplete(() => skin.localPosition = Vector3.zero).SetTarget(knockbackTag);
            }
            else if (mDamageScaleTweener != null && mDamageScaleTweener.IsActive())
            {
                mDamageShakeTweener.Restart();
            }
        }
    }

    protected virtual void CreateDeathEffect(GameUnit unit)
    {
        // gimme death effects
        if (deathEffect)
        {
            deathEffect.ExecuteSequence(mGameObject, DataDrivenAbilityEvent.OnUnitDied, mTransform.position, mTransform, mTransform);
        }
    }

    /// <summary>
    /// Resolves the skin material and applies the material commands. The material is looked up
    /// lazily from the skin's renderer or any child renderer, and Renderer.material gives that
    /// renderer its own copy. Expired commands are dropped. With none left, the tint fades back to
    /// the default over 0.1 seconds; otherwise each command not yet issued is applied, walking
    /// newest first, and marked issued.
    /// </summary>
    protected virtual void UpdateSkinMaterial()
    {
        // `this` is false once the component is destroyed, and the delayed calls from the
        // SetMaterial methods can arrive after that.
        if (skinMaterial == null && this)
        {
            var renderer = skin ? skin.GetComponentInChildren<Renderer>() : GetComponentInChildren<Renderer>();
            if (renderer == null)
                return;

            skinMaterial = renderer.material;
            if (skinMaterial == null)
            {
                materialCommands.Clear();
                return;
            }
        }

        if (materialCommands != null)
        {
            materialCommands.RemoveAll((q) =>
            {
                // timeout holds an absolute Time.time, so a command set at t=10 with a duration of
                // 2 is dropped on the first call after t=12.
                if (q.timeout < Time.time)
                {
                    return true;
                }
                return false;
            });
        }

        if (materialCommands == null || materialCommands.Count == 0)
        {
            if (skinMaterial.HasProperty(mTintProperty))
            {
                skinMaterial.DOColor(mDefaultShaderColor, mTintProperty, 0.1f);
            }
            mTintColor = mDefaultShaderColor;
        }
        else
        {
            var issuedIds = PooledList<string>.Get();
            for (int i = materialCommands.Count - 1; i >= 0; --i)
            {
                if (issuedIds.Contains(materialCommands[i].property))
                    continue;

                var cmd = materialCommands[i];
                // A command is issued at most once. It stays marked even when the material lacks
                // its property, so it is not retried.
                if (!cmd.issued)
                {
                    cmd.issued = true;

                    if (!skinMaterial.HasProperty(cmd.property))
                        continue;

                    switch (cmd.type)
                    {
                        case MaterialCommand.PropertyType.Color:
                            // Tweens use the command id as their DOTween id, and tint commands
                            // also update mTintColor for the shadow thread.
                            skinMaterial.DOColor(cmd.colorValue, cmd.property, cmd.fadeSpeed).SetId(cmd.id);
                            if (cmd.property == mTintProperty)
                            {
                                mTintColor = cmd.colorValue;
                            }
                            break;

                        case MaterialCommand.PropertyType.Float:
                            skinMaterial.DOFloat(cmd.floatValue, cmd.property, cmd.fadeSpeed).SetId(cmd.id);
                            break;

                        case MaterialCommand.PropertyType.Texture:
                            // Textures are set at once; the other types fade over fadeSpeed
                            // seconds.
                            skinMaterial.SetTexture(cmd.property, cmd.textureValue);
                            break;

                        case MaterialCommand.PropertyType.Vector:
                            skinMaterial.DOVector(cmd.vectorValue, cmd.property, cmd.fadeSpeed).SetId(cmd.id);
                            break;
                    }
                }
            }
            issuedIds.ReturnToPool();
        }
    }

    /// <summary>
    /// Removes a command early and reapplies the rest. A value the command already applied is not
    /// undone here; only the tint is reset, and only when no commands remain.
    /// </summary>
    public virtual void RemoveMaterialCommand(MaterialCommand cmd)
    {
        if (materialCommands != null)
        {
            materialCommands.Remove(cmd);
        }
        UpdateSkinMaterial();
    }

    /// <summary>
    /// Queues a float change that fades in over fadeSpeed and expires after duration, and applies
    /// it at once. It also schedules another UpdateSkinMaterial at expiry so the command is removed
    /// even if nothing else triggers an update.
    /// </summary>
    public virtual MaterialCommand SetMaterialFloat(string property, float value, float fadeSpeed, float duration)
    {
        var newCmd = new MaterialCommand
        {
            floatValue = value,
            property = property,
            timeout = Time.time + duration,
            fadeSpeed = fadeSpeed,
            type = MaterialCommand.PropertyType.Float
        };
        materialCommands.Add(newCmd);

        UpdateSkinMaterial();

        ThreadedDelegate.ExecuteDelayed(duration, UpdateSkinMaterial);

        return newCmd;
    }

    /// <summary>
    /// Same as SetMaterialFloat, for a Vector4 property.
    /// </summary>
    public virtual MaterialCommand SetMaterialVector(string property, Vector4 vector, float fadeSpeed, float duration)
    {
        var newCmd = new MaterialCommand
        {
            vectorValue = vector,
            property = property,
            timeout = Time.time + duration,
            fadeSpeed = fadeSpeed,
            type = MaterialCommand.PropertyType.Vector
        };
        materialCommands.Add(newCmd);

        UpdateSkinMaterial();

        ThreadedDelegate.ExecuteDelayed(duration, UpdateSkinMaterial);

        return newCmd;
    }

    /// <summary>
    /// Texture commands are set directly, with no fade.
    /// </summary>
    public virtual MaterialCommand SetMaterialTexture(string property, Texture2D texture, float duration)
    {
        var newCmd = new MaterialCommand
        {
            textureValue = texture,
            property = property,
            timeout = Time.time + duration,
            type = MaterialCommand.PropertyType.Texture
        };
        materialCommands.Add(newCmd);

        UpdateSkinMaterial();

        ThreadedDelegate.ExecuteDelayed(duration, UpdateSkinMaterial);

        return newCmd;
    }

    /// <summary>
    /// Color version; timeout is a duration in seconds counted from now.
    /// </summary>
    public virtual MaterialCommand SetMaterialColor(string property, Color color, float fadeSpeed, float timeout)
    {
        var newCmd = new MaterialCommand
        {
            colorValue = color,
            property = property,
            fadeSpeed = fadeSpeed,
            timeout = Time.time + timeout,
            type = MaterialCommand.PropertyType.Color
        };
        materialCommands.Add(newCmd);

        UpdateSkinMaterial();

        ThreadedDelegate.ExecuteDelayed(timeout, UpdateSkinMaterial);
        return newCmd;
    }

    /// <summary>
    /// Splits duration in half: the color fades in over the first half and the command expires
    /// after the same time. Once no commands remain, the tint fades back over 0.1 seconds. A 0.25
    /// flash fades in for 0.125 and expires 0.125 seconds after being queued.
    /// </summary>
    public virtual MaterialCommand FlashShader(Color color, float duration)
    {
        var halfDuration = duration * 0.5f;
        return TintShader(color, halfDuration, halfDuration);
    }

    public virtual MaterialCommand TintShader(Color color, float fadeSpeed, float timeout)
    {
        return SetMaterialColor(mTintProperty, color, fadeSpeed, timeout);
    }

    /// <summary>
    /// TintVertexR, G and B set the per-channel tint properties the same way TintShader sets the
    /// main tint.
    /// </summary>
    public virtual MaterialCommand TintVertexR(Color color, float fadeSpeed, float timeout)
    {
        return SetMaterialColor(mRedTintProperty, color, fadeSpeed, timeout);
    }

    public virtual MaterialCommand TintVertexG(Color color, float fadeSpeed, float timeout)
    {
        return SetMaterialColor(mGreenTintProperty, color, fadeSpeed, timeout);
    }

    public virtual MaterialCommand TintVertexB(Color color, float fadeSpeed, float timeout)
    {
        return SetMaterialColor(mBlueTintProperty, color, fadeSpeed, timeout);
    }

    /// <summary>
    /// Only the flag changes; the shadow thread picks it up on its next pass.
    /// </summary>
    public virtual void SetShadows(bool enabled)
    {
        blobShadow = enabled;
    }

    /// <summary>
    /// Looks up the intro overlay for this dataID. It is shown when the data asks for automatic
    /// display or force is set, and CharacterIntroOverlay.ShouldShowIntro also allows it.
    /// </summary>
    public virtual void ShowCharacterIntro(bool force = false)
    {
        var introData = Resources.Load<CharacterIntroData>(AssetLoader.GameAssetMap.characterIntroOverlays[dataID]);
        if (introData != null)
        {
            if (introData.showAutomatically || force)
            {
                if (CharacterIntroOverlay.ShouldShowIntro(dataID, introData))
                {
                    GameObject.Instantiate(Resources.Load<GameObject>("Miscellaneous/CharacterIntroOverlay"))
                              .GetComponent<CharacterIntroOverlay>()
                              .ShowIntro(this, introData);
                }
            }
        }
    }
    #endregion

    #region Unity Events

    /// <summary>
    /// Flashes the skin yellow for a quarter second when one of this unit's synergy abilities deals
    /// damage.
    /// </summary>
    protected virtual void OnGameUnitAbilityEvent(GameMessage msg)
    {
        var ability = msg.Get<GameUnitDataDrivenAbility>();
        if (ability.unit != this || !ability.isSynergyAbility)
            return;

        var evt = msg.Get<DataDrivenAbilityEvent>();
        if (evt != DataDrivenAbilityEvent.OnDealDamage)
            return;

        FlashShader(Color.yellow, 0.25f);
    }

    /// <summary>
    /// Sends this unit's quick chat message as an RPC that carries the message type as an int.
    /// </summary>
    private void OnQuickChatMsgSent(GameMessage msg)
    {
        if (this != msg.Get<GameUnit>())
            return;

        RPC(NetRPCMethod.ShowQuickChatMsg_GameUnit, (int)msg.Get<QuickChatMsgData.QuickChatMsgType>());
    }

    /// <summary>
    /// Shows the received message on this unit's HUD, which only player units have, and as a HUD
    /// icon, then rebroadcasts it as QuickChatMsgShown.
    /// </summary>
    [NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
    protected void ShowQuickChatMsg(int msgType)
    {
        var type = (QuickChatMsgData.QuickChatMsgType)msgType;
        unitHUD.ShowChatMessage(type);
        HUD.DisplayQuickChatIcon(this, type);
        Game.BroadcastMessage(GameEvent.QuickChatMsgShown, this, type);
    }
    #endregion

    #region Camera Control
    /// <summary>
    /// Parents the game camera to a named bone. It is unparented when the intro state exits or
    /// after ten seconds, whichever comes first, since both paths call UnparentCamera.
    /// </summary>
    protected virtual void ParentCamera(string boneName)
    {
        var cameraBone = mTransform.Search(boneName);
        if (cameraBone)
        {
            GameCamera.ParentToTransform(cameraBone, true);
            UnitAIStateMachine.AddStateExitAction(GameUnitState.intro, UnparentCamera);
            ThreadedDelegate.ExecuteDelayed(10.0f, UnparentCamera);
        }
        else
        {
            GLog.LogWarning(GLogCategory.GAME, "No bone found to parent in ParentCamera: " + boneName);
        }
    }

    protected virtual void UnparentCamera()
    {
        GameCamera.UnparentFromTransform(true);
    }

    /// <summary>
    /// Writes the value straight into the camera's field of view.
    /// </summary>
    protected virtual void SetFocalLength(float length)
    {
        GameCamera.Cam.fieldOfView = length;
    }
    #endregion

    #region Lighting

    /// <summary>
    /// Moves the light-probe anchor only while a room is activated; EnableEffects creates the
    /// anchor.
    /// </summary>
    protected virtual void UpdateLightProbeAnchorPosition()
    {
        if (Room.activatedRoom)
            mLightProbeAnchor.position = Room.activatedRoom.transform.InverseTransformPoint(center);
    }
    #endregion

    #region VFX Visibility Restriction
    /// <summary>
    /// Returns true if the local client should see visual effects being triggered by a specific unit
    /// </summary>
    public static bool ShouldShowLocalizedVFX(GameUnit receiver, GameObject sender)
    {
        // The rules are tested in order. With no selected unit nothing shows; a missing sender, or
        // a hit on the selected unit or on a boss, shows effects. A unit sender shows effects only
        // when it is the selected unit, so an enemy hitting a non-boss, non-selected ally returns
        // false. Any other sender logs a warning and shows effects.
        if (selectedUnit == null)
            return false;

        if (sender == null)
            return true;

        if (receiver == selectedUnit)
            return true;

        if (receiver.isBoss)
            return true;

        var senderUnit = sender.GetComponent<GameUnit>();
        if (senderUnit)
        {
            if (senderUnit == selectedUnit && receiver != selectedUnit)
                return true;

            return false;
        }
        GLog.LogWarning(GLogCategory.VFX, "ShouldShowLocalizedVFX: Unknown case.");

        return true;
    }
    #endregion

    #region EventHandling

    /// <summary>
    /// Removes runtime listeners from every unit event, then notifies OnEventsReset subscribers.
    /// OnInit re-adds the listeners it needs.
    /// </summary>
    protected virtual void ResetEvents()
    {
        OnGameUnitInitialized.RemoveAllListeners();
        OnUnitDisabled.RemoveAllListeners();

        OnStatValueChanged.RemoveAllListeners();
        OnUnitDied.RemoveAllListeners();
        OnUnitHealthChanged.RemoveAllListeners();

        OnUnitBeganMoving.RemoveAllListeners();
        OnUnitDestinationReached.RemoveAllListeners();
        OnUnitTeleport.RemoveAllListeners();

        if (OnEventsReset != null)
            OnEventsReset.Invoke();
    }
    #endregion

    #region Editor Utilities

    /// <summary>
    /// Context menu entry with no body; both agent conversions call it.
    /// </summary>
    [ContextMenu("Sort GameUnit Components")]
    public void SortComponents()
    {
    }

    /// <summary>
    /// Copies AstarAgent settings into a NavMeshAgent and deletes the AstarAgent.
    /// NavMeshAgentToAstarAgent below does the reverse, and Awake uses it at runtime.
    /// </summary>
    [ContextMenu("AstarAgent to NavMeshAgent")]
    public void AstarAgentToNavMeshAgent()
    {
        var astarAgent = GetComponent<AstarAgent>();
        if (astarAgent)
        {
            var navAgent = this.GetOrAdd<NavMeshAgent>();
            navAgent.radius = astarAgent.radius;
            navAgent.speed = astarAgent.speed;
            navAgent.acceleration = astarAgent.acceleration;
            navAgent.stoppingDistance = astarAgent.stoppingDistance;
            navAgent.height = astarAgent.height;
            navAgent.areaMask = (int)astarAgent.walkableMask;
            navAgent.avoidancePriority = astarAgent.avoidancePriority;
            DestroyImmediate(astarAgent, true);
        }
        SortComponents();
    }

    [ContextMenu("NavMeshAgent To AstarAgent")]
    public void NavMeshAgentToAstarAgent()
    {
        var navAgent = GetComponent<NavMeshAgent>();
        if (navAgent)
        {
            var astarAgent = this.GetOrAdd<AstarAgent>();
            astarAgent.radius = navAgent.radius;
            astarAgent.speed = navAgent.speed;
            astarAgent.acceleration = navAgent.acceleration;
            astarAgent.stoppingDistance = navAgent.stoppingDistance;
            astarAgent.height = navAgent.height;
            astarAgent.walkableMask = navAgent.areaMask;
            astarAgent.avoidancePriority = navAgent.avoidancePriority;
            DestroyImmediate(navAgent, true);
        }
        SortComponents();
    }

    /// <summary>
    /// Builds a debug dump in the shared static builder, so the returned string must be taken
    /// before another call resets the builder.
    /// </summary>
    public string GetInfo()
    {
        infoBuilder.Length = 0;
        infoBuilder.AppendLineFormat("Id: {0}", id);
        infoBuilder.AppendLineFormat("Unit: {0}", data.ToString());
        infoBuilder.AppendLineFormat("IsOwner: {0}", isOwner);
        infoBuilder.AppendLineFormat("IsMine: {0}", isMine);
        if (owningPlayer != null)
        {
            infoBuilder.AppendLineFormat("Owner: {0}", owningPlayer.playerId);
        }
        infoBuilder.AppendLineFormat("Level: {0}", level);
        infoBuilder.AppendLineFormat("HP: {0}/{1}", health, maxHealth);
        infoBuilder.AppendLineFormat("State: {0}", currentState);

        // Each ability gets one line: three AppendFormat parts, closed by AppendLineFormat.
        for (int i = 0; i < abilities.Count; ++i)
        {
            infoBuilder.AppendFormat("Ability: {0}", abilities[i].abilityData.name);
            infoBuilder.AppendFormat("\tState: {0}", abilities[i].abilityState);
            infoBuilder.AppendFormat("\tSecondary: {0}", abilities[i].isSecondaryAbility);
            infoBuilder.AppendLineFormat("\tCooldown: {0}", abilities[i].remainingCooldown);
        }

        infoBuilder.AppendLineFormat("ClaimedMovementLock: {0}", claimedMovementLock);
        infoBuilder.AppendLineFormat("MovementLocked: {0}", movementLocked);
        if (movementLocked)
        {
            // Lock keys are joined with ", " and the trailing separator is trimmed: keys a and b
            // give "a, b, ", then "a, b,", then "a, b".
            var locks = string.Empty;
            foreach (var key in movementLocks)
            {
                locks = string.Concat(locks, key, ", ");
            }
            locks = locks.Trim().TrimEnd(',');
            infoBuilder.AppendLineFormat("MoveLocks: {0}", locks);
        }

        infoBuilder.AppendLineFormat("RotationLocked: {0}", rotationLocked);
        if (rotationLocked)
        {
            var locks = string.Empty;
            foreach (var key in rotationLocks)
            {
                locks = string.Concat(locks, key, ", ");
            }
            locks = locks.Trim().TrimEnd(',');
            infoBuilder.AppendLineFormat("RotationLocks: {0}", locks);
        }

        infoBuilder.AppendLineFormat("Stunned: {0}", isStunned);
        if (isStunned)
        {
            var stunKeys = string.Empty;
            foreach (var key in stuns)
            {
                stunKeys = string.Concat(stunKeys, key, ", ");
            }
            stunKeys = stunKeys.Trim().TrimEnd(',');
            infoBuilder.AppendLineFormat("Stuns: {0}", stunKeys);
        }

        foreach (var stat in statValues)
        {
            infoBuilder.AppendLineFormat("Stat: {0} = {1}", stat.Key, stat.Value);
        }

        infoBuilder.AppendLineFormat("InherentDamage: {0}", GameStatFunctions.GetUnitInherentDamage(level, data));

        for (int i = 0; i < modifiers.Count; ++i)
        {
            infoBuilder.AppendLineFormat("Modifier: {0} | {1} = {2}", modifiers[i].Value.type, modifiers[i].Value.applyType, modifiers[i].Value.value);
        }

        return infoBuilder.ToString();
    }
    #endregion

    #region Nested Types

    /// <summary>
    /// One timed shader property change. timeout is an absolute Time.time, issued marks it as
    /// applied, and type picks which value field UpdateSkinMaterial uses.
    /// </summary>
    public class MaterialCommand
    {
        public Guid id;
        public string property;
        public Color colorValue;
        public float floatValue;
        public Texture2D textureValue;
        public Vector4 vectorValue;
        public float fadeSpeed;
        public float timeout;
        public bool issued;
        public PropertyType type;

        /// <summary>
        /// A fresh Guid becomes the DOTween id of the tween the command starts.
        /// </summary>
        public MaterialCommand()
        {
            id = Guid.NewGuid();
        }

        public enum PropertyType
        {
            Float = 0,
            Color = 1,
            Vector = 2,
            Texture = 3,
        }
    }

    /// <summary>
    /// Concrete subclasses of the generic UnityEvents, so Unity can serialize them as fields.
    /// </summary>
    [Serializable]
    public class GameUnitEvent : UnityEvent<GameUnit>
    {
    }

    [Serializable]
    public class GameUnitStatEvent : UnityEvent<UnitStatType, float>
    {
    }

    [Serializable]
    public class GameUnitHealthEvent : UnityEvent<GameUnit, GameObject, int>
    {
    }

    [Serializable]
    public class GameUnitMovementEvent : UnityEvent<GameUnit, Vector3>
    {
    }
    #endregion
}
