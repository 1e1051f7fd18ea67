/*
 * Builds a level's pathfinding data and then announces that the level is ready. InitializeLevel
 * sets the recast graph's forced bounds to cover all rooms, or the world bounds when there are no
 * rooms. It then adds a temporary navmesh graph for each room with a prebaked mesh, uses those
 * graphs to shape link meshes between rooms, removes them and scans. Next it snaps the spawn
 * position onto the navmesh, may build tile colliders over later frames, raises OnNavigationSetup
 * and broadcasts LevelReady; any exception switches the game to Exiting. The static Initializing
 * and Initialized flags are reset in Awake and OnDestroy, and state and player-unit messages spawn
 * or retarget the game camera.
 */
using System;
using System.Collections.Generic;
using Pathfinding;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityExtensions = TorlaNex.RocketBoy.Utilities.UnityExtensions;

public class LevelManager : CachedMonoBehaviour
{
	/// <summary>
	/// Filled lazily by Instance and cleared in OnDestroy, so the next access finds or creates a
	/// fresh manager.
	/// </summary>
	private static LevelManager mInstance;
	/// <summary>
	/// Maps each recast tile index to the vertex positions last turned into a collider mesh;
	/// GeneratePhysicalNavmesh compares against it so that only changed tiles are rebuilt.
	/// </summary>
	Dictionary<int, Vector3[]> tileCache = new Dictionary<int, Vector3[]>();
	/// <summary>
	/// Maps each tile index to the collider object built for it, so a rebuilt tile destroys its old
	/// object before the new one is stored.
	/// </summary>
	Dictionary<int, GameObject> tileGOCache = new Dictionary<int, GameObject>();
	private Vector3 mSpawnPosition;
	/// <summary>
	/// The empty default delegate lets InitializeLevel raise this even when nothing has subscribed.
	/// </summary>
	public static event System.Action OnNavigationSetup = delegate {};

	/// <summary>
	/// Searches the scene for an existing manager first and creates a new GameObject only when none
	/// is found, so merely reading this property can create the manager.
	/// </summary>
	public static LevelManager Instance
	{
		get 
		{
			if (mInstance == null)
			{
				mInstance = GameObject.FindObjectOfType<LevelManager>();
				if (mInstance == null)
				{
					mInstance = new GameObject("LevelManager").AddComponent<LevelManager>();
				}
			}
			
			return mInstance;
		}
	}

	/// <summary>
	/// Both accessors go through Instance, so reading or writing the position creates the manager
	/// if it is absent; InitializeLevel later snaps the stored value onto the navmesh.
	/// </summary>
	public static Vector3 SpawnPosition
	{
		get { return Instance.mSpawnPosition; }
		set { Instance.mSpawnPosition = value; }
	}

	/// <summary>
	/// Turns true only after InitializeLevel finishes without throwing, and before LevelReady is
	/// broadcast, so listeners already see it set.
	/// </summary>
	public static bool Initialized { get; private set; }
	public static bool Initializing { get; private set; }

	/// <summary>
	/// Resets both static flags, because they outlive any single instance. The subscriptions made
	/// here are all removed by UnsubscribeAll in OnDestroy.
	/// </summary>
	protected virtual void Awake()
	{
		LevelManager.Initialized = false;
		LevelManager.Initializing = false;

		Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged, this, -10);
		Game.Subscribe(GameEvent.PlayerGameUnitAdded, OnPlayerGameUnitAdded, this, -10);
	}

	protected virtual void OnDestroy()
	{
		mInstance = null;

		LevelManager.Initializing = false;
		LevelManager.Initialized = false;

		Game.UnsubscribeAll(this);
	}
	
	/// <summary>
	/// Reads Room.allRooms and the current spawn position, so it works with whatever rooms were
	/// registered and whatever position was set before the call.
	/// </summary>
	public virtual void InitializeLevel()
	{
		LevelManager.Initializing = true;

		try
		{
			// During mission testing a game camera is created first, and any other main camera is
			// destroyed so that only one remains.
			if (Game.testingMission)
			{
				Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/GameCamera"));

				if (Camera.main && Camera.main != GameCamera.Instance.mCamera)
				{
					Destroy(Camera.main.gameObject);
				}
			}

			// A single stopwatch times every phase; it is reset and restarted after each log, so
			// each figure covers only the phase that just ended.
			var sw = System.Diagnostics.Stopwatch.StartNew();

			// Navigation is built only when there is no active pathfinder, graph data or recast
			// graph; otherwise the existing graphs are kept and the method goes straight to
			// snapping the spawn position.
			if (AstarPath.active == null || AstarPath.active.astarData == null || AstarPath.active.astarData.recastGraph == null)
			{
				AstarPath path;
				
				// Reuses the active pathfinder if one exists; otherwise it instantiates the
				// default prefab under this manager.
				if (AstarPath.active)
				{
					path = AstarPath.active;
				}
				else
				{
					GameObject o = Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/DefaultAstarPath"));
					o.transform.SetParent(transform);
					path = o.GetComponent<AstarPath>();
				}

				// Starts at the first room's position with zero size and grows to cover every
				// room's bounds; for example, rooms spanning x 0..20 and 30..50 give a box from 0
				// to 50 along x.
				Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
				List<Room> rooms = Room.allRooms;
				if (rooms.Count > 0)
				{
					bounds = new Bounds(rooms[0].mTransform.position, Vector3.zero);
					for (int i = 0; i < rooms.Count; i++)
					{
						bounds.Encapsulate(rooms[i].bounds);
					}
				}
				else
				{
					bounds = World.WorldBounds();
				}

				// Every recast graph in the data receives these forced bounds before the scan
				// further down.
				foreach (NavGraph graph in path.astarData.graphs)
				{
					RecastGraph recastGraph = graph as RecastGraph;
					if (recastGraph != null)
					{
						recastGraph.forcedBoundsCenter = bounds.center;
						recastGraph.forcedBoundsSize = bounds.size;
					}
				}

				GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Initial bounds check took: {0}ms", sw.ElapsedMilliseconds);
				Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Bounds Check").SetData((int) sw.ElapsedMilliseconds);
				sw.Reset();
				sw.Start();

				// Each room with a prebaked navmesh gets its own graph, placed at the room's
				// position and rotation and scanned immediately so that GetNearest can be used on
				// it below. The list keeps the graphs in the order they were added.
				int prebakedNavmeshes = 0;
				Dictionary<Vector3, Vector3> positionMap = new Dictionary<Vector3, Vector3> ();
				var meshGraphs = new Dictionary<Room, NavMeshGraph>();
				var meshGraphList = new List<NavMeshGraph>();

				for (int i = 0; i < rooms.Count; i++)
				{
					if (rooms[i].prebakedNavmesh)
					{
						NavMeshGraph graph = path.astarData.AddGraph(typeof(NavMeshGraph)) as NavMeshGraph;
						graph.offset = rooms[i].mTransform.position;
						graph.rotation = rooms[i].mTransform.rotation.eulerAngles;
						graph.sourceMesh = rooms[i].prebakedNavmesh;
						graph.ScanInternal();
						prebakedNavmeshes++;
						meshGraphs.Add(rooms[i], graph);
						meshGraphList.Add(graph);
					}
				}

				GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Graph pre-scanning scan internal took: {0}ms", sw.ElapsedMilliseconds);
				Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Scan Internal").SetData((int) sw.ElapsedMilliseconds);
				sw.Reset();
				sw.Start();

				// The first entry is skipped. Each later room that has a previous room, an
				// entrance and a previous-room exit is joined to the graph one position earlier in
				// meshGraphList.
				int linkCounter = 0;
				foreach (var r in meshGraphs)
				{
					if (linkCounter - 1 < 0)
					{
						linkCounter++;
						continue;
					}

					if (r.Key.previousRoom && r.Key.entrance && r.Key.previousRoom.exit)
					{
						NavMeshGraph graph0 = meshGraphList[linkCounter];
						NavMeshGraph graph1 = meshGraphList[linkCounter - 1];

						RoomConnector fromEntrance = r.Key.entrance;
						RoomConnector fromExit = r.Key.previousRoom.exit;

						positionMap.Clear();
						float margin = 0f;
						// Ten points alternate between this room's entrance (even indices) and the
						// previous room's exit (odd indices), offset sideways by 0, ±1 and ±2
						// along each connector's right axis, with opposite signs for the exit.
						// Because margin is zero, the points sit on the connector positions.
						Vector3[] newVerts = new Vector3[]{
							fromEntrance.transform.position - fromEntrance.transform.forward * margin,
							fromExit.transform.position - fromExit.transform.forward * margin,
							fromEntrance.transform.position - fromEntrance.transform.forward * margin + fromEntrance.transform.right,
							fromExit.transform.position - fromExit.transform.forward * margin - fromExit.transform.right,
							fromEntrance.transform.position - fromEntrance.transform.forward * margin - fromEntrance.transform.right,
							fromExit.transform.position - fromExit.transform.forward * margin + fromExit.transform.right,
							fromEntrance.transform.position - fromEntrance.transform.forward * margin + fromEntrance.transform.right * 2f,
							fromExit.transform.position - fromExit.transform.forward * margin - fromExit.transform.right * 2f,
							fromEntrance.transform.position - fromEntrance.transform.forward * margin - fromEntrance.transform.right * 2f,
							fromExit.transform.position - fromExit.transform.forward * margin + fromExit.transform.right * 2f,
						};
						// Eight triangles form a strip of four quads across the gap, pairing the
						// point pairs 8/9–4/5, 4/5–0/1, 0/1–2/3 and 2/3–6/7.
						int[] newTris = new int[]{
							8, 9, 5,
							8, 5, 4,
							4, 5, 1,
							4, 1, 0,
							0, 1, 3,
							0, 3, 2,
							2, 3, 7,
							2, 7, 6,
						};

						// Even points snap onto this room's graph and odd points onto the earlier
						// graph, so the two edges of the strip lie on the two navmeshes.
						for (int i = 0; i < newVerts.Length; i++)
						{
							NavMeshGraph g = i % 2 == 0 ? graph0 : graph1;
							newVerts[i] = g.GetNearest(newVerts[i]).clampedPosition;
						}

						Mesh nMesh = new Mesh();
						nMesh.name = r.Key.name + "_link";
						nMesh.vertices = newVerts;
						nMesh.triangles = newTris;
						nMesh.RecalculateNormals();
						nMesh.Optimize();
						
						// The link object sits on the Navigation layer under the room and carries
						// a collider next to its mesh.
						var meshGO = new GameObject(r.Key.name + "_link");
						meshGO.AddComponent<MeshFilter>().sharedMesh = nMesh;
						meshGO.AddComponent<MeshCollider>();
						meshGO.layer = LayerMasks.Navigation;
						meshGO.transform.SetParent(r.Key.transform);
					}

					linkCounter++;
				}
				
				GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Graph linking took: {0}ms", sw.ElapsedMilliseconds);
				Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Graph Linking").SetData((int) sw.ElapsedMilliseconds);
				sw.Reset();
				sw.Start();

				// The per-room graphs are used here only for snapping link vertices, so all of
				// them are removed before the full scan; prebakedNavmeshes returns to zero.
				foreach (var g in meshGraphList)
				{
					path.astarData.RemoveGraph(g);
					prebakedNavmeshes--;
				}

				// When every room has a prebaked navmesh, the first graph is dropped before
				// scanning.
				if (rooms.Count > 0 && meshGraphList.Count == rooms.Count)
				{
					path.astarData.RemoveGraph(path.astarData.graphs[0]);
				}

				// Scans the graphs that remain after the removals above.
				path.Scan();

				GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Scanning navmesh took: {0}ms", sw.ElapsedMilliseconds);
				Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Navigation Scanning").SetData((int) sw.ElapsedMilliseconds);
				sw.Reset();
				sw.Start();
			}

			// Runs whether or not navigation was rebuilt, moving the stored spawn point to the
			// closest point on the navmesh.
			mSpawnPosition = World.ClosestPointOnNavmesh(mSpawnPosition);

			// Force all renderers in the level onto the same layer
			var renderers = GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < renderers.Length; i++)
			{
				renderers[i].gameObject.layer = LayerMasks.Navigation;
			}

			// Tile colliders are generated here only when no ModularWorldGenerator instance
			// exists.
			if (ModularWorldGenerator.Instance == null)
			{
				GeneratePhysicalNavmesh();
			}

			GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Tiles to mesh conversion took: {0}ms", sw.ElapsedMilliseconds);
			sw.Reset();
			sw.Start();

			LevelManager.OnNavigationSetup();

			GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Batching took: {0}ms", sw.ElapsedMilliseconds);
			sw.Reset();
			sw.Start();

			// Unloading is asynchronous. The delegate returns true while the unload is pending and
			// false once it has logged; its figure counts from the last restart above, because the
			// stopwatch keeps running.
			var cleanupOp = Resources.UnloadUnusedAssets();
			ThreadedDelegate.ExecuteUpdateLoop(() => {
				if (cleanupOp.isDone)
				{
					GLog.LogFormat(GLogCategory.PER_LEVEL_MANAGER, "Scene cleanup took: {0}ms", sw.ElapsedMilliseconds);
					sw.Stop();

					Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Cleanup").SetData((int) sw.ElapsedMilliseconds);
					return false;
				}
				return true;
			});

			// Measured from the restart after the batching log, so this figure covers starting the
			// unload rather than the batching logged above.
			Game.BroadcastMessage(GameEvent.TimingEvent).SetData(AnalyticsEvent.Timing).SetData("Navigation").SetData("Batching").SetData((int) sw.ElapsedMilliseconds);

			// Warmup the A* Path Pool
			PathPool<ABPath>.Warmup(50, 50);

			PrecachePlayerUnits();

			LevelManager.Initialized = true;
			Game.BroadcastMessage(GameEvent.LevelReady);
		}
		catch (Exception ev)
		{
			GLog.LogException(GLogCategory.PER_LEVEL_MANAGER, ev);
			GLog.LogError(GLogCategory.PER_LEVEL_MANAGER, "Failed to initialize the level properly");
			Game.SwitchState(GameState.Exiting);
		}
	}

	/// <summary>
	/// On Live or Spectating, makes sure a game camera exists and is enabled, without setting a
	/// target.
	/// </summary>
	protected virtual void OnGameStateChanged(GameMessage msg)
	{
		GameState state = msg.Get<GameState>();

		if (state == GameState.Live || state == GameState.Spectating)
		{
			SpawnGameCamera();
		}
	}

	/// <summary>
	/// Acts when the added unit is the selected unit owned locally, or when nothing is selected
	/// yet. It shows the HUD if it is not already shown, then spawns or retargets the camera onto
	/// the unit.
	/// </summary>
	protected virtual void OnPlayerGameUnitAdded(GameMessage msg)
	{
		GameUnit unit = msg.Get<GameUnit>();
		if ((unit.isMine && GameUnit.selectedUnit == unit) || GameUnit.selectedUnit == null)
		{
			if (Menu.Find<HUD>() == null)
			{
				Menu.Display<HUD>();
			}

			SpawnGameCamera(unit.transform);
		}
	}
	
	/// <summary>
	/// Turns recast tiles into mesh colliders under a PhysicalNavmesh object below this manager,
	/// building one tile per frame. A tile is queued if it is new or if its vertices differ from
	/// tileCache in count or position; unchanged tiles return their pooled lists immediately. With
	/// no recast graph, only the parent object is set up.
	/// </summary>
	protected virtual void GeneratePhysicalNavmesh()
	{
		var physicalParent = GameObject.Find("PhysicalNavmesh");

		if (!physicalParent)
		{
			physicalParent = new GameObject("PhysicalNavmesh");
		}
		Transform newParent = physicalParent.transform;
		newParent.SetParent(transform);

		RecastGraph graph = AstarPath.active.astarData.recastGraph;
		if (graph == null) return;
		
		var tiles = graph.GetTiles();
		PooledList<PooledList<Vector3>> allVerts = PooledList<PooledList<Vector3>>.Get();
		PooledList<PooledList<int>> allTris = PooledList<PooledList<int>>.Get();
		PooledList<int> tileToMeshIndex = PooledList<int>.Get();
		
		for (int t = 0; t < tiles.Length; t++)
		{
			PooledList<Vector3> vertices = PooledList<Vector3>.Get();
			PooledList<int> triangles = PooledList<int>.Get();
			
			vertices.Clear();
			triangles.Clear();
			
			var navcorrectionoffset = 0;
			var tile = tiles[t];
			if (tile == null) continue;
			if (tile.verts.Length == 0) continue;

			for (int v = 0; v < tile.verts.Length; v++)
			{
				vertices.Add((Vector3)tile.verts[v]);
			}
			
			// Each node adds its three vertex indices as one triangle; a node whose first index
			// falls outside the tile's vertex array is logged and skipped. A null node returns
			// from the whole method before any tile is queued for building.
			foreach (var node in tile.nodes)
			{
				if (node == null)
				{
					return;
				}
				if (node.GetVertexArrayIndex(0) < 0 || node.GetVertexArrayIndex(0) >= tile.verts.Length)
				{
					Console.LogException(new Exception ("ERR"));
					continue;
				}
				triangles.Add(node.GetVertexArrayIndex(0) + navcorrectionoffset);
				triangles.Add(node.GetVertexArrayIndex(1) + navcorrectionoffset);
				triangles.Add(node.GetVertexArrayIndex(2) + navcorrectionoffset);
			}

			navcorrectionoffset += tile.verts.Length;

			// Example: a cached tile of 120 vertices that now has 118 is dirty because of the
			// count alone; with equal counts, a single moved vertex is enough.
			bool dirty = false;
			if (tileCache.ContainsKey(t))
			{
				if (tileCache[t].Length != vertices.Count)
				{
					dirty = true;
				}
				else
				{
					for (int v = 0; v < tileCache[t].Length; v++)
					{
						if (tileCache[t][v] != vertices[v])
						{
							dirty = true;
						}
					}
				}
			}
			else
			{
				dirty = true;
			}

			// Dirty tiles are queued as matching entries in tileToMeshIndex, allVerts and allTris.
			// The cache stores a copy of the vertices now, before the mesh is built.
			if (dirty)
			{
				tileToMeshIndex.Add(t);
				allVerts.Add(vertices);
				allTris.Add(triangles);
				
				UnityExtensions.AddOrUpdate(tileCache, t, vertices.ToArray());
			}
			else
			{
				vertices.ReturnToPool();
				triangles.ReturnToPool();
			}
		}

		// Each frame builds the first queued tile, replaces any earlier object for that tile
		// index, returns the tile's lists to the pool and removes the first entry of all three
		// queues. Once the queues are empty, the outer lists go back to the pool and the delegate
		// returns false. It also returns false at once if the parent has been destroyed.
		ThreadedDelegate.ExecuteUpdateLoop(() => {
			if (!newParent) return false;
			if (allVerts.Count > 0)
			{
				var t = tileToMeshIndex[0];
				var meshGO = new GameObject("tile" + tileToMeshIndex[0]);
				var filter = meshGO.AddComponent<MeshFilter>();
				meshGO.layer = LayerMasks.Navigation;
			
				filter.sharedMesh = new Mesh();
				filter.sharedMesh.vertices = allVerts[0].ToArray();
				filter.sharedMesh.triangles = allTris[0].ToArray();
				filter.sharedMesh.RecalculateNormals();
				filter.sharedMesh.Optimize();
				
				var meshCollider = meshGO.AddComponent<MeshCollider>();
				meshCollider.sharedMesh = filter.sharedMesh;
				meshGO.transform.SetParent(newParent);

				if (tileGOCache.ContainsKey(t))
				{
					Destroy(tileGOCache[t]);
					tileGOCache.Remove(t);
				}
				tileGOCache.Add(t, meshGO);

				allVerts[0].ReturnToPool();
				allTris[0].ReturnToPool();
				allVerts.RemoveAt(0);
				allTris.RemoveAt(0);
				tileToMeshIndex.RemoveAt(0);

				return true;
			}
			
			allVerts.ReturnToPool();
			allTris.ReturnToPool();
			tileToMeshIndex.ReturnToPool();
			
			return false;
		});
	}
	
	protected virtual void PrecachePlayerUnits()
	{
	}

	/// <summary>
	/// Instantiates the camera prefab only when none has been spawned; otherwise it reuses the
	/// existing camera and re-enables it. A null target leaves the current target untouched.
	/// </summary>
	public static void SpawnGameCamera(Transform target = null)
	{
		if (!GameCamera.isSpawned)
		{
			Instantiate(AssetLoader.Load<GameObject>("Miscellaneous/GameCamera"));
			if (target)
			{
				GameCamera.SetTarget(target, true);
			}
		}
		else
		{
			if (target)
			{
				GameCamera.SetTarget(target, true);
			}
			GameCamera.Cam.enabled = true;
		}
	}
	
	/// <summary>
	/// Reading Instance finds or creates the manager, so the error is logged only if that still
	/// produces nothing.
	/// </summary>
	public static void CreateInstance()
	{
		if (!Instance)
		{
			GLog.LogError(GLogCategory.LEVEL, "Error creating LevelManager");
		}
	}
}
