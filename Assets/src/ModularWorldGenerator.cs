/*
 * Builds a mission level on the host by chaining room prefabs connector to connector, starting
 * from an end room and working back toward a start room, then tells every room over the network
 * who its neighbours are. Generate splits the serialized prefabInfo list by room type.
 * SpawnModulesFromArray spawns each room, picks a prefab whose predicted footprint passes the
 * sphere-cast and bounds tests (FindValidPrefabFromList with IsNextRoomValid), and snaps it onto
 * the open connector with MatchExits. These calls share generatedRooms (kept in spawn order, end
 * first), roomUsedCount for the repeat limit, the pending sub-room dictionary passed by ref, and
 * Game.random, whose seed fixes the layout. A MissionStart state message triggers generation, and
 * briefing or overworld states release the prefab references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TorlaNex.AppUtilities;
using TorlaNex.RocketBoy.Contracts;
using Debug = UnityEngine.Debug;
using Random = TorlaNex.AppUtilities.MersenneTwister;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine.SceneManagement;

public class ModularWorldGenerator : MonoBehaviour
{
    /// <summary>
    /// Read when the MissionStart state arrives, not in Awake: true generates the level, false
    /// skips straight to PreMissionBriefing.
    /// </summary>
    public bool generateOnAwake = true;
    /// <summary>
    /// When set, the inspector seed is kept instead of the room property, and Generate reseeds
    /// Game.random from it even in play mode.
    /// </summary>
    public bool forceSetSeed;
    public int seed;

    /// <summary>
    /// Bounds passed to Game.random.Next for the middle-room count; a maxRooms of 1 or less leaves
    /// only the single first room.
    /// </summary>
    public int minRooms = 5;
    public int maxRooms = 10;

    /// <summary>
    /// Only consulted when onlyUseConnectorIfNeeded is false; each non-connector spawn then rolls
    /// NextSingle against it to insert a connector first.
    /// </summary>
    [Range( 0f, 1f )] public float connectorChance = 1f;
    public bool onlyUseConnectorIfNeeded = true;

    /// <summary>
    /// A prefab used this many times is dropped from the candidates, except in connector and
    /// recovery lists, which ignore the limit.
    /// </summary>
    public int maxRoomRepeats = 100;

    public AnimationCurve intensityCurve = new AnimationCurve(new Keyframe[] {new Keyframe(0f, 50), new Keyframe(1f, 50)});
    /// <summary>
    /// Switches SpawnModulesFromArray to a pick through Choose over each prefab's intensity value
    /// instead of the connector-fit search.
    /// </summary>
    public bool useIntensityCurve;
    [ReadOnly] public bool generationComplete;
    /// <summary>
    /// Set by Generate's catch block when any step throws, including when no prefab fits.
    /// </summary>
    [ReadOnly] public bool generationFailed;
    /// <summary>
    /// Kept in spawn order, so index 0 is the end room and the last entry is the start room;
    /// Generate's neighbour RPCs rely on that order.
    /// </summary>
    [ReadOnly(true)] public List<Room> generatedRooms = new List<Room>();
    [SearchableEnum( typeof( Localization.Keys ) )] public Localization.Keys[] missionObjectives;

    /// <summary>
    /// Counts spawns per RoomPrefabInfo instance, keyed by reference; FindPrefabInfoForRoom returns
    /// the same instances from prefabInfo, so sub-room spawns count against the same entries.
    /// </summary>
    private Dictionary<RoomPrefabInfo, int> roomUsedCount = new Dictionary<RoomPrefabInfo, int>();

    /// <summary>
    /// Generation reads prefabInfo, not these arrays; CleanupGenerator nulls them in play mode.
    /// </summary>
    public Room[] startRooms;
    public Room[] middleRooms;
    public Room[] endRooms;
    public Room[] connectorRooms;
    public Room[] failureRecoveryRooms;
    /// <summary>
    /// The single source Generate splits by sourceList into the five lists below; an empty array
    /// makes Generate fail at once.
    /// </summary>
    [ReadOnly]public RoomPrefabInfo[] prefabInfo = new RoomPrefabInfo[0];

    private RoomPrefabInfo[] startRoomsInfo;
    private RoomPrefabInfo[] middleRoomsInfo;
    private RoomPrefabInfo[] endRoomsInfo;
    private RoomPrefabInfo[] connectorRoomsInfo;
    private RoomPrefabInfo[] failureRecoveryRoomsInfo;

    /// <summary>
    /// Union of all placed room bounds, null until the first room is placed; only OnDrawGizmos
    /// reads it.
    /// </summary>
    private Bounds? occupiedSpace;
    /// <summary>
    /// Blank template cloned through Recycler for IsNextRoomValid's placement test; created lazily
    /// and destroyed by Generate and DeleteRooms.
    /// </summary>
    private GameObject emptyTestObject;

    /// <summary>
    /// Set by Awake, so the most recently awoken generator wins; OnDestroy clears it.
    /// </summary>
    public static ModularWorldGenerator Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        Game.Subscribe( GameEvent.GameStateChanged, OnGameStateChanged, this );
    }

    void Start()
    {
        //When loading a generated level, destroy the Scene's camera if it has one
        Camera[] cams = FindObjectsOfType<Camera>();
        Scene activeScene = SceneManager.GetActiveScene();
        PooledList<GameObject> rootObjects = activeScene.GetRootGameObjects().ToPooledList();

        // Only cameras whose root object belongs to the active scene are destroyed; cameras under
        // roots of other loaded scenes are left alone.
        for( int i = 0; i < cams.Length; i++ )
        {
            if( rootObjects.Contains( cams[i].transform.root.gameObject ) )
            {
                Destroy( cams[i].gameObject );
            }
        }
        rootObjects.ReturnToPool();
    }

    private void OnDestroy()
    {
        Instance = null;
        Game.UnsubscribeAll( this );
    }

    private void OnGameStateChanged( GameMessage msg )
    {
        TorlaNex.RocketBoy.Contracts.GameState newState = msg.Get<TorlaNex.RocketBoy.Contracts.GameState>( -1 );
        // Leaving the mission for briefing or the overworld drops the prefab references first, so
        // Resources.UnloadUnusedAssets can free those assets.
        if (newState == TorlaNex.RocketBoy.Contracts.GameState.PreMissionBriefing || newState == TorlaNex.RocketBoy.Contracts.GameState.Overworld)
        {
            GLog.Log( GLogCategory.GAMESTATE, "Cleaning up the ModularLevelGenerator resources" );
            CleanupGenerator();
            Resources.UnloadUnusedAssets();
        }

        // Only the host generates, and only on MissionStart; other peers get the rooms through
        // NetService.Instantiate and the RPCs Generate sends.
        if (!Game.isHost || newState != TorlaNex.RocketBoy.Contracts.GameState.MissionStart)
        {
            return;
        }
        
        if ( generateOnAwake )
        {
            if (!forceSetSeed)
            {
                // Unless forceSetSeed is on, the seed comes from the network room's Seed property
                // so the layout follows that session's seed.
                seed = NetService.room.GetProperty<int>( RoomProperty.Seed );
            }
            GLog.LogFormat( GLogCategory.GAMESTATE, "Random level seed set to {0} from server", seed );
            Generate();
        }
        else
        {
            Game.SwitchState( TorlaNex.RocketBoy.Contracts.GameState.PreMissionBriefing );
        }
    }

    [ContextMenu("Delete Rooms")]
    public void DeleteRooms()
    {
        // DestroyImmediate lets this run from the editor context menu too, where Destroy can't be
        // used.
        foreach( Room r in generatedRooms )
        {
            if( r )
            {
                DestroyImmediate( r.gameObject );
            }
        }
        generatedRooms.Clear();
        // Resetting usage counts and occupied space gives the next run a fresh repeat limit and
        // gizmo.
        roomUsedCount.Clear();
        occupiedSpace = null;

        if (emptyTestObject)
        {
            DestroyImmediate(emptyTestObject);
        }
    }

    [ContextMenu( "Generate Randomized Rooms" )]
    public void GenerateRandom()
    {
        // The new seed is drawn from the current Game.random, then Game.random is rebuilt from it
        // so the logged seed reproduces this layout.
        seed = Game.random.Range( 0, Int32.MaxValue );
        Game.random = new Random( seed );
        GLog.Log( GLogCategory.GAMESTATE, "Random modular seed: " + seed );
        Generate();
    }


    [ContextMenu( "Generate Rooms" )]
    public void Generate()
    {
        try
        {
            generationComplete = false;
            generationFailed = false;

            // In edit mode, or with forceSetSeed, the stored seed is reapplied so the same seed
            // gives the same layout; otherwise generation continues from the state Game.random
            // already has.
            if( !Application.isPlaying || forceSetSeed )
            {
                Game.random = new Random( seed );
            }

            Stopwatch timer = Stopwatch.StartNew();
            // Clears any previous run, including roomUsedCount, before the lists are rebuilt.
            DeleteRooms();

            if( prefabInfo.Length == 0 )
            {
                throw new Exception( "No rooms specified in the rooms list" );
            }

            startRoomsInfo = GetRoomListOfType( PrefabRoomType.Start );
            middleRoomsInfo = GetRoomListOfType( PrefabRoomType.Middle );
            endRoomsInfo = GetRoomListOfType( PrefabRoomType.End );
            connectorRoomsInfo = GetRoomListOfType( PrefabRoomType.Connector );
            failureRecoveryRoomsInfo = GetRoomListOfType( PrefabRoomType.Recovery );

            // The chain is built backwards, so the first room comes from the end list, falling
            // back through middle, start, connector and recovery if a list is empty.
            RoomPrefabInfo[] firstRoomSource = endRoomsInfo;
            if (firstRoomSource.Length == 0)
                firstRoomSource = middleRoomsInfo;
            if (firstRoomSource.Length == 0)
                firstRoomSource = startRoomsInfo;

            if( firstRoomSource.Length == 0 )
                firstRoomSource = connectorRoomsInfo;
            if( firstRoomSource.Length == 0 )
                firstRoomSource = failureRecoveryRoomsInfo;

            if( firstRoomSource.Length == 0 )
            {
                throw new Exception( "No valid array's to use as starting point" );
            }

            // Maps each placed room to its still-unspawned sub-rooms; SpawnModulesFromArray adds
            // and drains entries as the chain grows.
            Dictionary<Room, List<Room.SubRoom>> requiredRooms = new Dictionary<Room, List<Room.SubRoom>>();

            // Passing null as the connector makes the first room a random pick left where it
            // spawned, with no fit test.
            RoomConnector prevExit = SpawnModulesFromArray( firstRoomSource, 1, null, ref requiredRooms );
            
            if (maxRooms > 1)
            {
                // Example: minRooms 5 and maxRooms 10 ask Game.random.Next for a middle count
                // between those bounds; prevExit threads the open connector from each call into
                // the next.
                prevExit = SpawnModulesFromArray(middleRoomsInfo, Game.random.Next(minRooms, maxRooms), prevExit, ref requiredRooms);

                // Sub-rooms whose distance was never reached during the middle run are flattened
                // in dictionary order and spawned one after another here, before the start room
                // caps the chain.
                var nextRooms = requiredRooms.SelectMany(q => q.Value).Select(q => q.room).ToArray();

                // Cleared first so the recursive spawns below don't process these same sub-rooms
                // again.
                requiredRooms.Clear();
                for (int i = 0; i < nextRooms.Length; i++)
                {
                    var roomInfo = FindPrefabInfoForRoom(nextRooms[i]);
                    prevExit = SpawnModulesFromArray(new RoomPrefabInfo[] { roomInfo }, 1, prevExit, ref requiredRooms);
                }

                // The start room goes last and becomes the final entry of generatedRooms.
                prevExit = SpawnModulesFromArray(startRoomsInfo, 1, prevExit, ref requiredRooms);
            }
            
            // Pooled copy so the loop walks a snapshot of the list.
            var managedRooms = generatedRooms.ToPooledList();
            foreach (var room in managedRooms)
            {
                var index = managedRooms.IndexOf(room);

                // Because spawning ran end to start, a room's previous room sits at index + 1 and
                // its next room at index - 1. Example with [end, middle, start]: middle gets
                // previous = start and next = end.
                if (index == 0) //end room
                {
                    if (index + 1 < managedRooms.Count)
                        room.RPC(NetRPCMethod.SetPreviousRoom_Room, managedRooms[index + 1].mNetworkView.id);
                    room.isEnd = true;
                }
                else if (index == managedRooms.Count - 1) //start room
                {
                    if (index - 1 >= 0)
                        room.RPC(NetRPCMethod.SetNextRoom_Room, managedRooms[index - 1].mNetworkView.id);
                    room.isStart = true;
                }
                else
                {
                    room.RPC(NetRPCMethod.SetPreviousRoom_Room, managedRooms[index + 1].mNetworkView.id);
                    room.RPC(NetRPCMethod.SetNextRoom_Room, managedRooms[index - 1].mNetworkView.id);
                }

                // Each room is told its final pose, its start and end flags, its place in the
                // chain and the chain length.
                room.RPC(NetRPCMethod.SetupComplete_Room, room.mTransform.position, room.mTransform.rotation, room.isStart, room.isEnd, managedRooms.IndexOf(room), managedRooms.Count);

                Game.BroadcastMessage(GameEvent.Analytics).SetData(AnalyticsEvent.RoomGenerated).SetData(room.name);
            }
            managedRooms.ReturnToPool();
            
            // The timer is stopped right after this log, so the timing analytics below report the
            // value frozen at stop.
            GLog.LogFormat( GLogCategory.GAMESTATE, "Room generation took: {0}ms", timer.ElapsedMilliseconds );
            timer.Stop();

            // The template used by placement tests is not needed once every room is placed.
            if( emptyTestObject )
            {
                Destroy( emptyTestObject );

            }

            Game.BroadcastMessage( GameEvent.Analytics ).SetData( AnalyticsEvent.RoomGenerationSuccess ).SetData( SceneManager.GetActiveScene().name ).SetData( generatedRooms.Count );
            Game.BroadcastMessage( GameEvent.Analytics ).SetData( AnalyticsEvent.Timing ).SetData( "Generation" ).SetData( SceneManager.GetActiveScene().name ).SetData( (int) timer.ElapsedMilliseconds );

        }
        catch (Exception ex)
        {
            // Any failure, including a prefab that fits nowhere, ends here: it is reported with
            // scene name and seed, generationFailed is set, and rooms already spawned stay in the
            // scene.
            Game.BroadcastMessage( GameEvent.Analytics ).SetData( AnalyticsEvent.RoomGenerationFailed ).SetData( SceneManager.GetActiveScene().name + " " + seed ).SetData( ex.Message );
            GLog.LogException( ex );
            generationFailed = true;
        }
    }

    public void CleanupGenerator()
    {
        // Only acts in play mode, so the inspector arrays aren't lost when called in the editor.
        if( Application.isPlaying )
        {
            startRooms = null;
            middleRooms = null;
            endRooms = null;
            connectorRooms = null;
            failureRecoveryRooms = null;
            roomUsedCount.Clear();
        }
    }

    /// <summary>
    /// Spawns numberToSpawn rooms from sourceList, each attached to the open connector
    /// previousToMatch, and returns the new open connector. It recurses to insert connectors, due
    /// sub-rooms and recovery rooms, all of which advance the same connector and append to
    /// generatedRooms.
    /// </summary>
    private RoomConnector SpawnModulesFromArray( RoomPrefabInfo[] sourceList, int numberToSpawn, RoomConnector previousToMatch, ref Dictionary<Room, List<Room.SubRoom>> requiredRooms )
    {
        // An empty list spawns nothing and hands the connector back unchanged; the recovery
        // fallback below uses this to tell whether a room was placed.
        if( sourceList == null || sourceList.Length == 0 )
        {
            return previousToMatch;
        }

        // The list's type is taken from its first entry; it decides connector insertion, the
        // repeat limit and failure handling below.
        PrefabRoomType sourceListType = sourceList[0].sourceList;

        for( int i = 0; i < numberToSpawn; i++ )
        {
            // Connectors are never inserted before other connectors, before the first room, or
            // when onlyUseConnectorIfNeeded is true.
            if( previousToMatch != null && connectorRoomsInfo.Length > 0 && sourceListType != PrefabRoomType.Connector &&
                Game.random.NextSingle() <= connectorChance && !onlyUseConnectorIfNeeded )
            {
                previousToMatch = SpawnModulesFromArray( connectorRoomsInfo, 1, previousToMatch, ref requiredRooms );
            }
            
            if (requiredRooms.Count > 0)
            {
                // Iterates a copy because the recursive spawns below can add entries to
                // requiredRooms.
                foreach (var roomsRequired in requiredRooms.ToList())
                {
                    var index = generatedRooms.IndexOf(roomsRequired.Key);

                    var subRoomsToSpawn = PooledList<Room>.Get();
                    var subRoomsForRemoval = PooledList<int>.Get();

                    for (int j = 0; j < roomsRequired.Value.Count; j++)
                    {
                        // Number of rooms placed since the owner, counting the owner. Example:
                        // owner at index 2 with 5 rooms placed gives 3, so sub-rooms with distance
                        // 3 or less are due.
                        var distanceFromSelf = generatedRooms.Count - index;
                        if (distanceFromSelf >= roomsRequired.Value[j].distance)
                        {
                            subRoomsToSpawn.Add(roomsRequired.Value[j].room);
                            subRoomsForRemoval.Add(j);
                        }
                    }

                    // Removed from the highest index down so earlier indices stay valid, and
                    // before spawning so the recursive call can't spawn the same sub-room again;
                    // the list is the owner Room's own requiredRooms, so the room sees the removal
                    // too.
                    for (int j = subRoomsForRemoval.Count - 1; j >= 0; j--)
                    {
                        roomsRequired.Value.RemoveAt(subRoomsForRemoval[j]);
                    }

                    for (int j = 0; j < subRoomsToSpawn.Count; j++)
                    {
                        var roomInfo = FindPrefabInfoForRoom(subRoomsToSpawn[j]);
                        previousToMatch = SpawnModulesFromArray(new RoomPrefabInfo[] { roomInfo }, 1, previousToMatch, ref requiredRooms);
                    }

                    subRoomsForRemoval.ReturnToPool();
                    subRoomsToSpawn.ReturnToPool();
                }
            }

            var withAllowedRooms = PooledList<RoomPrefabInfo>.Get();
            withAllowedRooms.AddRange(sourceList);
            // Connector and recovery lists skip this filter, so they can be reused without limit.
            if (sourceListType != PrefabRoomType.Connector && sourceListType != PrefabRoomType.Recovery)
            {
                // Example: with maxRoomRepeats 100, a prefab spawned 100 times is dropped, one
                // spawned 99 times stays.
                withAllowedRooms.RemoveAll(q => roomUsedCount.ContainsKey(q) && !(roomUsedCount[q] < maxRoomRepeats));
            }

            RoomPrefabInfo[] options = withAllowedRooms.ToArray();
            withAllowedRooms.ReturnToPool(); //we can return to the pool according to PooledList docs when .ToArray is called

            Room newModule = null;

            // This path doesn't run FindValidPrefabFromList, so no overlap test is made for the
            // chosen room.
            if (useIntensityCurve)
            {
                Dictionary<RoomPrefabInfo, int> optionIntensity = new Dictionary<RoomPrefabInfo, int>();

                var saveVal = (float) i/(float) numberToSpawn;

                var unmatchedRooms = PooledList<RoomPrefabInfo>.Get();

                foreach( RoomPrefabInfo option in options )
                {
                    optionIntensity.Add( option, option.intensity );
                }

                if( unmatchedRooms.Count == optionIntensity.Count )
                {
                    GLog.LogWarning( GLogCategory.GAMESTATE, "No tag matches were found for the previousToMatch RoomConnector" );
                }
                else
                {
                    optionIntensity.RemoveAll( q => unmatchedRooms.Contains( q.Key ) );
                }

                unmatchedRooms.ReturnToPool();

                newModule = SpawnModule(optionIntensity.Choose()); //spawns a random room from dictionary based off probability
            }
            else if (previousToMatch != null )
            {
                // Returns null when no candidate passes the overlap tests.
                var foundRoomInfo = FindValidPrefabFromList(previousToMatch, options);

                if (foundRoomInfo == null)
                {
                    //there didn't seem to be any regular rooms that matched up adequately to origin

                    if (sourceListType == PrefabRoomType.Start && options.Length > 0)
                    {
                        //couldn't find a valid connector for our origin to spawn, try just throwing a start room in there
                        //might break requirement of first room connected needing a passageway
                        newModule = SpawnModule(options[0]);
                    }
                    else
                    {
                        // Inside a recovery or connector call there is no further fallback, so the
                        // whole generation fails.
                        if (sourceListType == PrefabRoomType.Recovery || sourceListType == PrefabRoomType.Connector)
                        {
                            throw new Exception($"Could not find a valid prefab to spawn for seed {this.seed} in scene {SceneManager.GetActiveScene().name}");
                        }
                        else
                        {
                            var retriedSpawn = false;
                            var prevExit = previousToMatch;
                            

                            //couldn't find a valid connector for our origin to spawn
                            //see if we can find a different connector variant
                            previousToMatch = SpawnModulesFromArray(failureRecoveryRoomsInfo, 1, previousToMatch,
                                ref requiredRooms);

                            // A recovery call that finds no fit throws instead of returning, so an
                            // unchanged connector here means the recovery list was empty; only
                            // then are connectors tried.
                            if (prevExit == previousToMatch)
                            {
                                previousToMatch = SpawnModulesFromArray(connectorRoomsInfo, 1, previousToMatch,
                                    ref requiredRooms);

                                if (prevExit != previousToMatch)
                                    retriedSpawn = true;
                            }
                            else
                            {
                                retriedSpawn = true; 
                            }
                            
                            if (retriedSpawn)
                            {
                                // The inserted recovery or connector room doesn't count toward
                                // numberToSpawn; the same slot is retried from its new connector.
                                i--; //try to spawn an additional room
                                continue;
                            }
                            else
                            {
                                // Reached only when neither a recovery nor a connector room could
                                // be added.
                                throw new Exception($"Could not bail out and find a valid prefab to spawn for seed {this.seed} in scene {SceneManager.GetActiveScene().name}");
                            }
                        }
                    }
                }
                else
                {
                    newModule = SpawnModule(foundRoomInfo);
                }
            }
            else
            {
                // Only when there is no connector to match, as for the first room.
                newModule = SpawnModule(GetRandom(options)); //choose any random room
            }

            // Because rooms are spawned from the end backwards, the connector flagged isEntrance
            // is the one the next spawned room attaches to, and an unflagged one attaches this
            // room to previousToMatch; with several, the last in exits wins.
            RoomConnector[] exits = newModule.GetExits();
            RoomConnector nextExit = null, entrance = null;

            for( int j = 0; j < exits.Length; j++ )
            {
                if( exits[j].isEntrance )
                {
                    nextExit = exits[j];
                }
                else
                {
                    entrance = exits[j];
                }
            }

            // Example: exits [A, B] with neither flagged gives entrance = B and nextExit = A. A
            // room with a single unflagged exit leaves nextExit null, so the following room is
            // left unmatched where it spawned.
            if( nextExit == null ) //the room we instantiated actually didn't have a defined 'entrance' or 'exit' so pick another exit and go with that
            {
                for (int j = 0; j < exits.Length; j++)
                {
                    if (exits[j] != entrance)
                    {
                        nextExit = exits[j];
                    }
                }
            }

            // Unity's object truthiness also skips connectors that have been destroyed.
            if( previousToMatch && entrance )
            {
                MatchExits( previousToMatch, entrance );
            }

            // Bounds are computed after MatchExits moves the room, so they reflect its final
            // place.
            newModule.CalculateBounds();

            previousToMatch = nextExit;
            // The order matters: IsNextRoomValid skips the last entry of generatedRooms, which is
            // the room the next candidate attaches to.
            generatedRooms.Add( newModule );

            //check that the required rooms are all valid (not null dummy references)
            newModule.requiredRooms.RemoveAll(q => q.room == null);
            if (newModule.requiredRooms.Count > 0)
            {
                // Only rooms with sub-rooms get an entry; their distances are measured from this
                // room's index in generatedRooms.
                requiredRooms.Add(newModule, newModule.requiredRooms);
            }

            if (!occupiedSpace.HasValue)
            {
                occupiedSpace = newModule.bounds;
            }
            else
            {
                // Bounds is a struct, so it is copied out, grown and written back.
                var temp = occupiedSpace.Value;
                temp.Encapsulate(newModule.bounds);
                occupiedSpace = temp;
            }
        }

        return previousToMatch;
    }

    /// <summary>
    /// Spawns one prefab, networked in play mode or through Resources in the editor, and records
    /// the use for the repeat limit.
    /// </summary>
    private Room SpawnModule( RoomPrefabInfo prefabInfo )
    {
        Room newModule;
        if( Application.isPlaying )
        {
            // Spawned at the origin with no rotation; MatchExits moves it into place afterwards.
            GameObject newGO = NetService.Instantiate( prefabInfo.resourcePath, Vector3.zero, Quaternion.identity, false );
            newModule = newGO.GetComponent<Room>();
        }
        else
        {
            newModule = Instantiate( Resources.Load<GameObject>( prefabInfo.resourcePath ) ).GetComponent<Room>();
        }

        newModule.gameObject.SetActive( true );

        //because this is a room prefab we are spawning directly from the prefab and not using the editor creator wizard
        //have to reset this flag manually
        foreach( var room in newModule.GetExits())
        {
            // MatchExits sets used back to true on the two connectors it joins.
            room.used = false;
        }

        if (!roomUsedCount.ContainsKey(prefabInfo))
            roomUsedCount.Add(prefabInfo, 0);

        roomUsedCount[prefabInfo]++;

        // The Modular layer is what IsNextRoomValid's sphere casts test against, so placed rooms
        // block later candidates.
        newModule.gameObject.layer = (int) GameLayer.Modular;
        GLog.Log( GLogCategory.GAMESTATE, "Spawned room: " + newModule.name );

        return newModule;
    }

    /// <summary>
    /// Rotates and moves the room that owns nextRoom so its connector faces prevRoom and their
    /// attach points meet, then marks both used.
    /// </summary>
    private void MatchExits( RoomConnector prevRoom, RoomConnector nextRoom )
    {
        // Reads the first tag, so the connector needs at least one; only the FLOWER case does
        // anything, logging an error.
        switch (nextRoom.tags[0])
        {
            case RoomTags.FLOWER:
                GLog.LogError(GLogCategory.GAMESTATE, "FLOWER EXIT O BOY!");
                break;
            case RoomTags.DEFAULT :
                break;
        }
        Transform roomToRotate = nextRoom.GetComponentInParent<Room>().transform;
        // Joined connectors face each other, so nextRoom must end up pointing opposite to
        // prevRoom.
        Vector3 forward = -prevRoom.transform.forward;

        // Example: prevRoom facing +Z gives a target azimuth of 180; nextRoom facing +X has
        // azimuth 90; rotating 90 degrees about Y turns +X into -Z.
        float rotateAngle = Azimuth( forward ) - Azimuth( nextRoom.transform.forward );
        roomToRotate.RotateAround( nextRoom.transform.position, Vector3.up, rotateAngle );

        // The offset is taken after rotating because the rotation can move the attach point.
        Vector3 offset = prevRoom.GetAttachPoint() - nextRoom.GetAttachPoint();
        roomToRotate.transform.position += offset;


        prevRoom.used = true;
        nextRoom.used = true;
    }

    /// <summary>
    /// Draws through Game.random, so the pick is reproducible from the seed.
    /// </summary>
    private static TItem GetRandom<TItem>( TItem[] array )
    {
        return array[Game.random.Range( 0, array.Length )];
    }

	/// <summary>
	/// Signed angle in degrees of vector from world +Z, negative when x is negative. Example:
	/// (-1,0,0) gives -90 and (0,0,-1) gives 180, since Mathf.Sign(0) is 1; a vertical component
	/// changes the angle.
	/// </summary>
	private static float Azimuth( Vector3 vector )
	{
		return Vector3.Angle( Vector3.forward, vector ) * Mathf.Sign( vector.x );
	}

	/// <summary>
	/// Predicts where a prefab would land on connector from its cached poses, without spawning it,
	/// and rejects it if sphere casts ahead of its far connector hit the Modular layer or its rough
	/// box overlaps an earlier room's renderer bounds.
	/// </summary>
	private bool IsNextRoomValid( RoomConnector connector, RoomPrefabInfo newRoom )
    {
        Vector3 forward = connector.mTransform.forward;
        Ray ray = new Ray( connector.mTransform.position, forward );

        if( newRoom.hasEntrance && newRoom.hasExit )
        {
            if( emptyTestObject == null )
            {
                emptyTestObject = new GameObject( "TempTestObject" );
            }

            // Three temporary transforms stand in for the room root and its two connectors.
            Transform temp = ( Recycler.Instantiate( emptyTestObject ) as GameObject ).transform;
            Transform prevConnector = ( Recycler.Instantiate( emptyTestObject ) as GameObject ).transform;
            Transform entrance = ( Recycler.Instantiate( emptyTestObject ) as GameObject ).transform;
            prevConnector.parent = temp;
            // prevConnector takes the prefab's entrance pose, where the following room would
            // attach, and entrance takes the exit pose, which meets connector, matching how
            // SpawnModulesFromArray pairs isEntrance with the next exit.
            prevConnector.localPosition = newRoom.entrancePosition;
            prevConnector.localRotation = newRoom.entranceRotation;

            entrance.parent = temp;
            entrance.localPosition = newRoom.exitPosition;
            entrance.localRotation = newRoom.exitRotation;

            var matchForward = newRoom.exitRotation*Vector3.forward;

            Vector3 prevForward = -connector.transform.forward;
            float rotateAngle = Azimuth( prevForward ) - Azimuth( matchForward );
            temp.RotateAround( entrance.position, Vector3.up, rotateAngle );

            Vector3 offset = connector.GetAttachPoint() - entrance.transform.position;
            temp.position += offset;

            var rayStart = prevConnector.position;
            ray = new Ray(rayStart, prevConnector.forward);

            //create bounds for rendering
            var testBounds = new Bounds(temp.position, Vector3.zero); //can't encapsulate with zero size
            testBounds.Encapsulate(prevConnector.position); //so create a base box around the connector
            testBounds.Encapsulate(entrance.position);
            testBounds.Encapsulate(temp.position + Vector3.up*50);
            testBounds.Encapsulate(temp.position - Vector3.up*50);

            Recycler.Recycle( temp.gameObject, true );
            Recycler.Recycle( prevConnector.gameObject, true );
            Recycler.Recycle( entrance.gameObject, true );

            
            var height = rayStart.y;
            // Eleven casts from 50 below to 50 above the far connector's height in steps of 10,
            // each a radius-5 sphere cast 1000 units along its forward; any hit on the Modular
            // layer rejects the prefab.
            for (var h = height - 50; h <= height + 50; h += 10)
            {
                var adjustedRayPos = rayStart;
                adjustedRayPos.y = h;
                ray.origin = adjustedRayPos;

                Debug.DrawLine(ray.origin, ray.origin + ray.direction * 1000f, Color.cyan, 10f);

                if( Physics.SphereCast( ray, 5f, 1000f, LayerMasks.BitShift( (int) GameLayer.Modular ) ) )
                {
                    GLog.LogWarningFormat( GLogCategory.GAMESTATE, "Skipped {0} because it intersects", newRoom );
                    return false;
                }
            }
            

            //draw test box for intersection
            testBounds.Draw(Color.yellow, 10f);
            // Leaves out the last generated room, the one the candidate attaches to.
            for( int i = 0; i < generatedRooms.Count - 1; i++ )
            {
                Room element = generatedRooms[i];
                for( int j = 0; j < element.rendererBounds.Count; j++ )
                {
                    if( element.rendererBounds[j].Intersects( testBounds ) )
                    {
                        element.rendererBounds[j].Draw( Color.red, 10f );
                        testBounds.Draw( Color.red, 10f );
                        return false;
                    }
                }
            }
        }
        else
        {
            // Prefabs without both poses have nothing to predict from, so they pass.
            return true;
        }
        return true;
    }

    private RoomPrefabInfo FindValidPrefabFromList( RoomConnector connector, RoomPrefabInfo[] prefabs )
    {
        RoomPrefabInfo foundRoomInfo = null;
        var prefabTemp = prefabs.ToPooledList(); // clone array so we don't mutate source collection

        // Outside test missions unapproved prefabs are never candidates; in test missions they
        // stay in, with a warning when none is approved.
        if( !Game.testingMission )
        {
            prefabTemp.RemoveAll( q => !q.isApproved );
        }
        else if( prefabTemp.Count( q => !q.isApproved ) == prefabTemp.Count )
        {
            GLog.LogWarning( GLogCategory.BUILD, "Room generation failure if not in test mode! No approved rooms!" );
        }

        // Tries candidates in random order without repeats; each failure is removed, so every
        // candidate is tested at most once and null comes back if none passes.
        while( prefabTemp.Count > 0 )
        {
            int index = Game.random.Range( 0, prefabTemp.Count );
            if ( !IsNextRoomValid( connector, prefabTemp[index] ) )
            {
                prefabTemp.RemoveAt( index );
            }
            else
            {
                foundRoomInfo = prefabTemp[index];
                break;
            }
        }

        prefabTemp.ReturnToPool();

        return foundRoomInfo;
    }

    /// <summary>
    /// Returns the first prefabInfo entry, in array order, whose resource path contains the room
    /// object's name.
    /// </summary>
    private RoomPrefabInfo FindPrefabInfoForRoom(Room room)
    {
        for (int i = 0; i < prefabInfo.Length; i++)
        {
            if (prefabInfo[i].resourcePath.Contains(room.gameObject.name))
            {
                return prefabInfo[i];
            }
        }

        // With no match, a new RoomPrefabInfo with default fields is returned rather than null.
        return new RoomPrefabInfo();
    }

    /* Returns an array of only the prefab room data that matches `type`*/
    private RoomPrefabInfo[] GetRoomListOfType( PrefabRoomType type )
    {
        // Keeps prefabInfo order; a type with no entries yields an empty array, which
        // SpawnModulesFromArray treats as nothing to spawn.
        PooledList<RoomPrefabInfo> list = PooledList<RoomPrefabInfo>.Get();

        for( int i = 0; i < prefabInfo.Length; i++ )
        {
            if( prefabInfo[i].sourceList == type )
            {
                list.Add( prefabInfo[i] );
            }
        }

        var toArray = list.ToArray();
        list.ReturnToPool(); //we can now return to the pool because we called toArray above
        return toArray;
    }

    public void LoadPrefabInfo()
    {
    }

    public void StorePrefabInfo()
    {
    }

    void OnDrawGizmos()
    {
        // Shows the union of placed room bounds after a run, until DeleteRooms clears it.
        if( occupiedSpace.HasValue )
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireCube( occupiedSpace.Value.center, occupiedSpace.Value.size );
        }
    }

    /// <summary>
    /// Serialized per-prefab data so rooms can be loaded by path and their placement tested before
    /// spawning; it has no Equals override, so dictionaries key it by reference.
    /// </summary>
    [System.Serializable]
    public class RoomPrefabInfo
    {
        /// <summary>
        /// Used for both NetService.Instantiate and Resources.Load, and searched by
        /// FindPrefabInfoForRoom for room names.
        /// </summary>
        public string resourcePath;
        public Vector3 center;
        public bool hasEntrance;
        /// <summary>
        /// Local poses relative to the room root; IsNextRoomValid uses them only when both
        /// hasEntrance and hasExit are true.
        /// </summary>
        public Vector3 entrancePosition;
        public Quaternion entranceRotation;

        public bool hasExit;
        public Vector3 exitPosition;
        public Quaternion exitRotation;

        public PrefabRoomType sourceList;
        /// <summary>
        /// Weight for the pick when useIntensityCurve is on.
        /// </summary>
        public int intensity;
        public bool isApproved; // While mission is in testing, specify this false so it will ignore generation

        public RoomPrefabInfo(){}
    }

    /// <summary>
    /// Which list Generate puts a prefab in; the first entry's value decides how
    /// SpawnModulesFromArray treats the whole list.
    /// </summary>
    public enum PrefabRoomType
    {
        Start,
        Middle,
        End,
        Connector,
        Recovery,
        SubRoom
    }
}
