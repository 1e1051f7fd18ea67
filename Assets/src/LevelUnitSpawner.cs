/*
 * Spawns networked units from a configured list once activated by camera visibility, a player
 * entering its trigger, level initialization, room activation or a direct Activate call. Activate
 * makes sure a NetView exists and sends BeginSpawning over RPC, which schedules a staggered first
 * batch of SpawnUnit calls. SpawnUnit creates units only on the host and reports each one through
 * the UnitSpawned RPC, which counts it and raises events on every peer. Deaths come back through
 * OnGameUnitDied, which prunes the spawnedUnits map and either schedules another SpawnUnit or
 * raises spawning-complete. Events are raised through the InvokeEvent RPC with integer codes, and
 * the static spawner list lets the first registered spawner pick one shared zone for all
 * single-zone spawners.
 */
using UnityEngine;
using UnityEngine.Events;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using DG.Tweening;
using TorlaNex.RocketBoy.Utilities;
using NetRPCMode = NetRPC.NetRPCMode;

public class LevelUnitSpawner : NetServiceCachedMonoBehaviour, ISerializationCallbackReceiver
{
    /// <summary>
    /// One spawnable unit id plus the skin ids to pick from at random; an empty skins array spawns
    /// the unit with skin 0.
    /// </summary>
    [System.Serializable]
    public class LevelUnitSpawnerData {
        [UnitData]
        public int unitId;
        public int[] skins;
    }

    public enum SpawnTeam {
        PrefabTeam,
        Enemy,
        Ally
    }

    public enum SpawnActivation {
        WaitForCamera,
        WaitForTrigger,
        Manual,
        WorldInitialized,
        RoomActivated
    }

    /// <summary>
    /// Every enabled spawner, in OnEnable order; OnLevelInitialized treats index 0 as the spawner
    /// that picks chosenZone.
    /// </summary>
    public static List<LevelUnitSpawner> allSpawners = new List<LevelUnitSpawner>();

    [Header("Unit Info")]
    public LevelUnitSpawnerData[] unitsToSpawn;
    [System.Obsolete("Deprecated. Will remove eventually.", false)]
    [HideInInspector]
    public int[] spawnUnits;
    [Range(0, 50)]
    public int unitLevelOffset;
    [Header("Spawning Parameters")]
    [Tooltip("-1 means unlimited spawning")]
    public int maxTotalSpawned = -1;
    public bool useSingleZone = false;
    public SpawnTeam spawnTeam = SpawnTeam.PrefabTeam;
    public bool unitImmune = false;
    [Tooltip("-1 means unlimited spawning")]
    public int spawningDuration = -1;
    [Tooltip("-1 means units will not respawn")]
    public int respawnInterval = -1;
    [Tooltip("Maximum allowed at once")]
    public int concurrentSpawned;
    [Tooltip("Time between each unit spawning")]
    public float spawnInterval;
    public int targetSearchRadius = -1;
    [Tooltip("How far the units should search for targets")]
    public bool snapToNavmesh = true;
    public int initialSpawnDelay = 0;
    public bool rebalanceWithPlayers = true;
    public bool victoryCondition = false;
    public SpawnActivation spawnActivator = SpawnActivation.WaitForTrigger;
    /// <summary>
    /// Shared by all spawners and written only by OnLevelInitialized when at least one candidate
    /// zone is found; SpawnUnit filters by it when useSingleZone is set.
    /// </summary>
    private static WorldZone chosenZone = (WorldZone)(-1);

    [Header("Offsets")]
    public bool randomRotation = false;
    public Vector3 randomOffset;
    public Vector3 moveToOffset;
    public Vector3 tweenOffsetMin;
    public Vector3 tweenOffsetMax;
    public float tweenSpeed;

    [Header("Events")]
    public UnityEvent OnSpawningStarted;
    public UnityEvent OnUnitSpawned;
    public UnityEvent OnUnitDied;
    public UnityEvent OnSpawningComplete;

    [Header("Debug Info")]
    [ReadOnly]
    public bool completedSpawning = false;
    [ReadOnly]
    public bool isSpawning;
    /// <summary>
    /// Incremented in UnitSpawned, which runs on every peer, rather than in SpawnUnit; compared
    /// against maxTotalSpawned.
    /// </summary>
    protected int totalUnitsSpawned;
    protected float spawningStartTime = 0f;
    /// <summary>
    /// SpawnUnit adds entries keyed by unit.id; UnitSpawned looks up and adds by the NetView id it
    /// receives. Entries leave only through OnGameUnitDied.
    /// </summary>
    protected Dictionary<int, GameUnit> spawnedUnits = new Dictionary<int, GameUnit>();
    /// <summary>
    /// Pre-warms the Recycler for each base prefab and each listed skin so that, counting what is
    /// already pooled, up to concurrentSpawned instances exist, adding at most 20 per prefab.
    /// Example: concurrent 8 with 3 pooled adds 5; concurrent 30 with none pooled adds 20.
    /// </summary>
    protected virtual void Awake() {
        for(int i = 0; i < unitsToSpawn.Length; i++) {
            GameObject unit = AssetLoader.LoadUnitPrefab(unitsToSpawn[i].unitId, 0);
            int c;
            c = Mathf.Clamp(concurrentSpawned - Recycler.GetPoolCount(unit), 0, 20);
            Recycler.Pool(unit, c);
            for(int j = 0; j < unitsToSpawn[i].skins.Length; j++) {
                unit = AssetLoader.LoadUnitSkin(unitsToSpawn[i].unitId, unitsToSpawn[i].skins[j]);
                c = Mathf.Clamp(concurrentSpawned - Recycler.GetPoolCount(unit), 0, 20);
                Recycler.Pool(unit, c);
            }
        }
    }
    protected virtual void OnEnable() {
        // With an empty unit list the spawner returns before subscribing or registering, so
        // nothing else ever triggers it.
        if(unitsToSpawn.Length == 0) {
            GLog.LogWarning(GLogCategory.All, "Spawner has no unit set!", this);
            return;
        }

        OnSpawningComplete.AddListener(() => {
            completedSpawning = true;
        });
        if(maxTotalSpawned > -1) {
            if(concurrentSpawned == 0) {
                concurrentSpawned = maxTotalSpawned;
            }
            maxTotalSpawned = Mathf.Max(maxTotalSpawned, concurrentSpawned);
        }
        Game.Subscribe(GameEvent.GameUnitDied,          OnGameUnitDied);
        Game.Subscribe(GameEvent.PlayerGameUnitAdded,   OnPlayerAdded);
        Game.Subscribe(GameEvent.LevelInitialized,      OnLevelInitialized);

        // Each extent is kept at 0.1 or more, so the generated collider and the spawn box are
        // never flat; the largest extent is also the arrival radius in MoveUnitToTargetPoint.
        randomOffset.x = Mathf.Max(0.1f, randomOffset.x);
        randomOffset.y = Mathf.Max(0.1f, randomOffset.y);
        randomOffset.z = Mathf.Max(0.1f, randomOffset.z);

        // Without a collider, a BoxCollider matching the spawn box is added and components are
        // recached so mCollider refers to it before it is made a trigger below.
        if(mCollider == null) {
            BoxCollider b = mGameObject.AddComponent<BoxCollider>();
            b.size = randomOffset;
            RecacheComponents();
        }
        completedSpawning = false;
        totalUnitsSpawned = 0;
        mCollider.isTrigger = true;
        // Registration order matters: the first spawner in this list does the zone selection in
        // OnLevelInitialized.
        allSpawners.Add(this);
        switch(spawnActivator) {
            case SpawnActivation.WaitForCamera:
                InvokeRepeating("CheckCamera", 0.5f, 0.5f);
                break;
            case SpawnActivation.WorldInitialized:
                // Covers a level that finished initializing before this spawner subscribed, so the
                // spawner does not wait on the event.
                if(LevelManager.Initialized) {
                    OnLevelInitialized(null);
                }
                break;
            case SpawnActivation.RoomActivated: {
                    Room room = mGameObject.SearchParents<Room>();
                    if(room) {
                        if(room.isActivated) {
                            Activate();
                        } else {
                            // If any listed unit is known and is neither Boss nor Miniboss, the
                            // spawner polls the camera like WaitForCamera; only when none qualify,
                            // unknown ids included, does it wait for the room's activation event.
                            bool allBosses = true;
                            for(int i = 0; i < unitsToSpawn.Length; i++) {
                                UnitData data;
                                if(Game.dataModel.units.TryGetValue(unitsToSpawn[i].unitId, out data) &&
                                    data.classType.HasAllFlags(UnitClassType.Boss) == false && data.classType.HasAllFlags(UnitClassType.Miniboss) == false) {
                                    InvokeRepeating("CheckCamera", 0.5f, 0.5f);
                                    allBosses = false;
                                    break;
                                }
                            }
                            if(allBosses) {
                                room.OnRoomActivated.AddListener(Activate);
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Cancels server side spawning operations (actual spawning cannot be halted once AI has been spawned)
    /// </summary>
    [ContextMenu("Cancel Spawning")]
    protected virtual void OnDisable() {
        // CancelInvoke stops the CheckCamera polling and pending Invoke-scheduled respawns; it
        // only covers Invoke and InvokeRepeating calls on this behaviour.
        allSpawners.Remove(this);
        Game.UnsubscribeAll(this);
        isSpawning = false;
        CancelInvoke();
    }

    [NetRPC(NetRPCMode.LocalInstantly)]
    protected virtual void BeginSpawning() {
        // Guards against double scheduling when, for example, the camera check and the trigger
        // both call Activate.
        if(isSpawning) {
            return;
        }
        isSpawning = true;

        // Start time for the spawningDuration check in OnGameUnitDied.
        spawningStartTime = Time.time;
        spawnInterval = Mathf.Max(spawnInterval, 0.25f);
        // The started event fires after initialSpawnDelay, and spawns are staggered from there.
        // Example: delay 2, interval 0.5, concurrent 3 sends SpawnUnit at 2, 2.5 and 3 seconds.
        ThreadedDelegate.ExecuteDelayed(initialSpawnDelay, () => {
            RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 0);
        });
        for(int i = 0; i < concurrentSpawned; i++) {
            ThreadedDelegate.ExecuteDelayed(spawnInterval * i + initialSpawnDelay, () => {
                RPC(NetRPCMethod.SpawnUnit_LevelUnitSpawner);
            });
        }
    }

    [NetRPC(NetRPCMode.LocalInstantly)]
    protected virtual void SpawnUnit() {
        // Only the host creates units, and it stops once the total reaches a non-negative cap; -1
        // means no cap.
        if(!Game.isHost || (totalUnitsSpawned >= maxTotalSpawned && maxTotalSpawned > -1)) {
            return;
        }
        // Spawns only while play is running or ending; any other game state drops this call.
        switch(Game.Instance.currentState) {
            case GameState.Playing:
            case GameState.PlayerDead:
            case GameState.PlayerVictorious:
            case GameState.PlayerQuit:
                break;
            default:
                return;
        }
        // Example: average starting level 3 with offset 2 gives level 5; average 0 with offset 0
        // is raised to 1.
        int level = Mathf.Max(1, GameUnit.averageStartingLevel + unitLevelOffset);

        // With useSingleZone, only units whose data lists chosenZone are candidates; ids missing
        // from the data model are dropped.
        PooledList<LevelUnitSpawnerData> possibleUnits = PooledList<LevelUnitSpawnerData>.Get();
        for(int i = 0; i < unitsToSpawn.Length; i++) {
            if(useSingleZone) {
                UnitData unitData;
                if(Game.dataModel.units.TryGetValue(unitsToSpawn[i].unitId, out unitData) && unitData.associatedZones.HasFlag(chosenZone)) {
                    possibleUnits.Add(unitsToSpawn[i]);
                }
            } else {
                possibleUnits.Add(unitsToSpawn[i]);
            }
        }
        // With no candidate, no unit is created and totalUnitsSpawned does not advance.
        if(possibleUnits.Count == 0) {
            return;
        }
        // Uniform pick among candidates; the chosen entry is read before the list goes back to its
        // pool.
        LevelUnitSpawnerData targetUnit = possibleUnits[Random.Range(0, possibleUnits.Count)];
        possibleUnits.ReturnToPool();

        int skinId = 0;
        if(targetUnit.skins.Length > 0) {
            skinId = targetUnit.skins[Random.Range(0, targetUnit.skins.Length)];
        }
        // The unit is created for the owner of this spawner's NetView, at a random point in the
        // spawn box, facing the spawner's rotation.
        GameUnit unit = AssetLoader.SpawnUnit(mNetworkView.owner.playerId, targetUnit.unitId, GetSpawnPoint(), level, skinId, mTransform.rotation);
        spawnedUnits.Add(unit.id, unit);
        // PrefabTeam leaves whatever team the prefab already has.
        switch(spawnTeam) {
        case SpawnTeam.Ally:
            unit.SetTeam(Team.Ally);
            break;
        case SpawnTeam.Enemy:
            unit.SetTeam(Team.Enemy);
            break;
        default:
            break;
        }
        if(victoryCondition) {
            unit.GetOrAdd<VictoryCondition_DefeatBoss>();
        }
        unit.isImmune = unitImmune;
        if(targetSearchRadius > -1 && unit.GetComponent<AI_HuntForTargets>()) {
            unit.GetComponent<AI_HuntForTargets>().agroDistance = targetSearchRadius;
        }
        // Routes the unit to moveToOffset when it initializes and again each time it reaches a
        // destination, until MoveUnitToTargetPoint sees it has arrived.
        if(moveToOffset != Vector3.zero) {
            unit.OnGameUnitInitialized.AddListener(MoveUnitToTargetPoint);
            unit.OnUnitDestinationReached.AddListener(MoveUnitToTargetPoint);
        }
        // Broadcast so every peer counts the unit, tracks it and raises OnUnitSpawned.
        RPC(NetRPCMethod.UnitSpawned_LevelUnitSpawner, unit.mNetworkView.id);
    }
    [NetRPC(NetRPCMode.LocalInstantly)]
    protected virtual void UnitSpawned(int id) {
        totalUnitsSpawned++;
        GameUnit unit = null;
        if(!spawnedUnits.TryGetValue(id, out unit)) {
            NetView netView = NetView.Find(id);
            if(netView) {
                unit = netView.GetComponent<GameUnit>();
                spawnedUnits.Add(id, unit);
            }
        }
        if(unit) {
            if(unit.isInitialized) {
                RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 1);
                DoTweenOffset(unit);
            } else {
                unit.OnGameUnitInitialized.AddListener((GameUnit u) => {
                    RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 1);
                    DoTweenOffset(unit);
                });
            }
        }
    }

    [NetRPC(NetRPCMode.LocalInstantly)]
    protected virtual void InvokeEvent(int eventType) {
        switch(eventType) {
            case 0:
                OnSpawningStarted.Invoke();
                break;
            case 1:
                OnUnitSpawned.Invoke();
                break;
            case 2:
                OnUnitDied.Invoke();
                break;
            case 3:
                OnSpawningComplete.Invoke();
                break;
            default:
                GLog.LogWarningFormat(GLogCategory.All, "Unknown Event = {0}", eventType);
                break;
        }
    }
    /// <summary>
    /// Only the owner applies the random yaw. The offset is random per axis between min and max,
    /// then the whole vector is negated half the time, e.g. min (1,0,0) and max (3,0,0) can give
    /// (2,0,0) or (-2,0,0). It is read in the unit's local space and tweened with tweenSpeed as the
    /// DOMove duration; returns null when both bounds are zero.
    /// </summary>
    protected virtual Tweener DoTweenOffset(GameUnit unit) {
        if(randomRotation && unit.isOwner) {
            unit.mTransform.rotation = Quaternion.Euler(0, UnityEngine.Random.value * 360, 0);
        }
        if(tweenOffsetMin != Vector3.zero || tweenOffsetMax != Vector3.zero) {
            Vector3 offset = new Vector3(UnityEngine.Random.Range(tweenOffsetMin.x, tweenOffsetMax.x),
                UnityEngine.Random.Range(tweenOffsetMin.y, tweenOffsetMax.y),
                UnityEngine.Random.Range(tweenOffsetMin.z, tweenOffsetMax.z));
            offset *= (UnityEngine.Random.value > 0.5f ? 1 : -1);
            return unit.mTransform.DOMove(unit.mTransform.TransformPoint(offset), tweenSpeed);
        }
        return null;
    }
    /// <summary>
    /// Uniform random point in a box of size randomOffset centred on the spawner in its local
    /// space; randomOffset (4,0.1,2) gives x in [-2,2] and z in [-1,1]. The point is then moved
    /// onto the navmesh when snapToNavmesh is set.
    /// </summary>
    protected virtual Vector3 GetSpawnPoint() {
        Vector3 offset = new Vector3(UnityEngine.Random.Range(-randomOffset.x * 0.5f, randomOffset.x * 0.5f),
                            UnityEngine.Random.Range(-randomOffset.y * 0.5f, randomOffset.y * 0.5f),
                            UnityEngine.Random.Range(-randomOffset.z * 0.5f, randomOffset.z * 0.5f));
        offset = mTransform.TransformPoint(offset);
        if(snapToNavmesh) {
            offset = World.ClosestPointOnNavmesh(offset);
        }
        return offset;
    }

    /// <summary>
    /// A unit within the largest randomOffset extent of the target stops listening for destination
    /// events and gets its behaviour tree enabled; otherwise another move is requested.
    /// </summary>
    protected virtual void MoveUnitToTargetPoint(GameUnit unit) {
        Vector3 position = transform.TransformPoint(moveToOffset);
        var bt = unit.GetComponent<AI_BehaviorTree>();
        if(unit.mTransform.position.InRange(position, randomOffset.Max())) {
            unit.OnUnitDestinationReached.RemoveListener(MoveUnitToTargetPoint);
            if(bt) {
                bt.behaviourTreeEnabled = true;
            }
        } else {
            unit.RequestMove(position, this);
        }
    }
    /// <summary>
    /// Polled every 0.5 seconds; it stops itself once spawning has started or the spawner's
    /// position comes on screen.
    /// </summary>
    protected virtual void CheckCamera() {
        if(isSpawning) {
            CancelInvoke("CheckCamera");
            return;
        }
        if(GameCamera.IsPointOnScreen(mTransform.position, 0.1f)) {
            Activate();
            CancelInvoke("CheckCamera");
        }
    }
    /// <summary>
    /// A player entering starts spawning in every activation mode except Manual, including the
    /// camera, world and room modes.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider other) {
        if(isSpawning) {
            return;
        }
        if(other.tag == TagHash.PLAYER && spawnActivator != SpawnActivation.Manual) {
            Activate();
        }
    }

    /// <summary>
    /// Gizmo height is at least 1 so a flat spawn box stays visible; red marks the moveToOffset
    /// target.
    /// </summary>
    protected virtual void OnDrawGizmosSelected() {
        var cubeSize = randomOffset;
        cubeSize.y = Mathf.Max(1, cubeSize.y);
        Gizmos.DrawWireCube(mTransform.position, cubeSize);
        if(targetSearchRadius > 0) {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(mTransform.position, targetSearchRadius);
        }

        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.TransformPoint(moveToOffset));
        Gizmos.DrawSphere(transform.TransformPoint(moveToOffset), 0.5f);
    }

    protected virtual void OnLevelInitialized(GameMessage msg) {
        // Zone selection runs once, on the first registered spawner, and covers every single-zone
        // spawner; the others only activate.
        if(allSpawners[0] != this) {
            if(spawnActivator == SpawnActivation.WorldInitialized) {
                Activate();
            }
            return;
        }

        // Collects the distinct unit ids of all single-zone spawners and every zone flag their
        // data lists, then picks one zone at random with Game.random.
        var zones = new List<WorldZone>();
        var addedIds = new HashSet<int>();
        var values = EnumData<WorldZone>.values;

        for(int sp = 0; sp < allSpawners.Count; sp++) {
            if(allSpawners[sp].useSingleZone == false) {
                continue;
            }
            for(int i = 0; i < allSpawners[sp].unitsToSpawn.Length; i++) {
                // A failing entry is logged and skipped so the rest of the scan still runs.
                try {
                    int id = allSpawners[sp].unitsToSpawn[i].unitId;
                    if(addedIds.Contains(id)) {
                        continue;
                    }
                    addedIds.Add(id);
                    UnitData d;
                    if(Game.dataModel.units.TryGetValue(id, out d)) {
                        for(int j = 0; j < values.Count; j++) {
                            if(zones.Contains(values[j]) == false && d.associatedZones.HasFlag(values[j])) {
                                zones.Add(values[j]);
                            }
                        }
                    }
                } catch(System.Exception e) {
                    GLog.LogException(GLogCategory.All, e);
                }
            }
        }
        if(zones.Count > 0) {
            chosenZone = zones[Game.random.Next(0, zones.Count)];
        }
        // After choosing the zone, the first spawner activates like the others.
        if(spawnActivator == SpawnActivation.WorldInitialized) {
            Activate();
        }
    }

    protected virtual void OnGameUnitDied(GameMessage msg) {
        var unit = msg.Get<GameUnit>();
        // Deaths of units this spawner does not track are ignored.
        if(spawnedUnits.ContainsKey(unit.id)) {
            RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 2);
            spawnedUnits.Remove(unit.id);

            // Also drops entries whose unit object has been destroyed, so the count below only
            // covers live units.
            PooledList<int> l = PooledList<int>.Get();
            foreach(var F in spawnedUnits) {
                if(F.Value == null) {
                    l.Add(F.Key);
                }
            }
            for(int i = 0; i < l.Count; i++) {
                spawnedUnits.Remove(l[i]);
            }
            l.ReturnToPool();

            // Complete when nothing is left alive and a non-negative cap has been reached.
            if(spawnedUnits.Count == 0 && maxTotalSpawned > -1 && totalUnitsSpawned >= maxTotalSpawned) {
                RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 3);
            } else {
                // An expired spawningDuration ends spawning without respawning.
                if(spawningDuration > -1 && (Time.time - spawningStartTime) >= spawningDuration) {
                    {
                        RPC(NetRPCMethod.InvokeEvent_LevelUnitSpawner, 3);
                        return;
                    }
                }
                // Below the cap, respawnInterval takes priority; without it the spawner only
                // refills up to concurrentSpawned, after spawnInterval.
                if(maxTotalSpawned == -1 || (maxTotalSpawned > -1 && totalUnitsSpawned < maxTotalSpawned)) {
                    if(respawnInterval > -1) {
                        Invoke("SpawnUnit", respawnInterval);
                    } else if(concurrentSpawned > spawnedUnits.Count) {
                        Invoke("SpawnUnit", spawnInterval);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only units at full health are re-levelled to the new average plus offset; damaged units keep
    /// their level.
    /// </summary>
    protected virtual void OnPlayerAdded(GameMessage msg) {
        if(!rebalanceWithPlayers) {
            return;
        }
        foreach(var F in spawnedUnits) {
            if(F.Value && F.Value.health == F.Value.maxHealth) {
                F.Value.SetLevel(unitLevelOffset + GameUnit.averageStartingLevel);
            }
        }
    }

    /// <summary>
    /// Tracked units; entries are removed only in OnGameUnitDied.
    /// </summary>
    public virtual int GetUnitsRemaining() {
        return spawnedUnits.Count;
    }

    /// <summary>
    /// Begins the spawning process
    /// </summary>
    [ContextMenu("Begin Spawning")]
    public virtual void Activate() {
        // The NetView must exist before the RPC; recaching points mNetworkView at it.
        this.GetOrAdd<NetView>();
        RecacheComponents();
        RPC(NetRPCMethod.BeginSpawning_LevelUnitSpawner);
    }

    [ContextMenu("Stop Spawning")]
    public virtual void StopSpawning() {
        respawnInterval = -1;
        maxTotalSpawned = 0;
    }
    /// <summary>
    /// Immediately kills all units that were spawned
    /// </summary>
    public virtual void KillAllSpawnedUnits() {
        // Sends a Die RPC to every tracked unit that still exists.
        foreach(var p in spawnedUnits) {
            if(p.Value) {
                p.Value.RPC(NetRPCMethod.Die_GameUnit);
            }
        }
    }

    public void OnBeforeSerialize() {
    }

    /// <summary>
    /// Migrates legacy ids: each becomes an entry with a one-element skins array holding 0, so
    /// those units spawn with skin 0.
    /// </summary>
    public void OnAfterDeserialize() {
        if(spawnUnits.Length > 0) {
            if(unitsToSpawn == null || unitsToSpawn.Length == 0) {
                unitsToSpawn = new LevelUnitSpawnerData[spawnUnits.Length];
                for(int i = 0; i < spawnUnits.Length; i++) {
                    unitsToSpawn[i] = new LevelUnitSpawnerData() { unitId = spawnUnits[i], skins = new int[1] };
                }
            }
        }
    }
}
