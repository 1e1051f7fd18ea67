/*
 * Defines a networked level segment that tracks the units inside its trigger and becomes the
 * single active room as players move through the level. Awake registers the room in the static
 * allRooms list, computes render bounds, builds any prebaked navmesh collider and sorts its
 * connectors into entrance and exit. The SetupComplete RPC places and indexes the room. The host
 * then activates the start room once the level is initialized, and later rooms when a player walks
 * in. Activate deactivates the previously active room, and both update the shared statics
 * activatedRoom and nextActivatedRoom. After each navmesh scan the room builds a camera spline
 * and, for the end room, a win position.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Pathfinding;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Utilities;
using Debug = UnityEngine.Debug;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Client.Networking;
using UnityEngine.SceneManagement;

[RequireComponent (typeof(NetView))]
public class Room : NetServiceCachedMonoBehaviour
{
	/// <summary>
	/// Every live room, added in Awake and removed in OnDestroy; SetupComplete sorts it by
	/// descending index, so the last element holds the lowest index.
	/// </summary>
	public static List<Room> allRooms = new List<Room>();

	/// <summary>
	/// The one room currently active; set by Activate and cleared by Deactivate or OnDestroy of
	/// that room.
	/// </summary>
	public static Room activatedRoom;
	public static Room nextActivatedRoom;

	public int requiredPlayers = 2;
	[Range (0, 100)]
	public int intensity = 50;
	public string[] Tags = new string[] { "default" };

	[Serializable]
	public class SubRoom
	{
		public int distance;
		public Room room;
	}

	[Tooltip ("Room that must come before this room")]
	public List<SubRoom> requiredRooms = new List<SubRoom>();

	public bool forceCameraRotation;
	public bool invertCamera;

	[ReadOnly]
	public bool isSetup;
	public bool isStart;
	public bool isEnd;
	[ReadOnly]
	public bool isActivated;
	[ReadOnly]
	public bool isFinished;

	[SearchableEnum (typeof(Localization.Keys))]
	public Localization.Keys[] objectiveTexts;
	[ReadOnly]
	public Localization.Keys chosenObjectiveText;

	/// <summary>
	/// Copied into remainingObjectives in Awake and shown as the denominator of the HUD counter
	/// when above zero.
	/// </summary>
	public int totalObjectives;
	[ReadOnly]
	public int remainingObjectives;

	public RoomConnector[] exits;
	/// <summary>
	/// Filled by OnTriggerEnter and pruned on exit and on NPC death; the set keeps repeated trigger
	/// entries from registering a unit twice.
	/// </summary>
	public HashSet<GameUnit> unitsInside = new HashSet<GameUnit>();

	public UnityEvent OnRoomActivated;
	public UnityEvent OnLocalPlayerEnter;
	public UnityEvent OnRoomDeactivated;
	public UnityEvent OnLocalPlayerExit;

	/// <summary>
	/// Set by SetupComplete; OnTriggerEnter compares it against the active room's index to decide
	/// whether a player may activate this room.
	/// </summary>
	[ReadOnly]
	public int index;

	public Room nextRoom;
	public Room previousRoom;

	public RoomConnector entrance;
	public RoomConnector exit;

	[HideInInspector]
	public Bounds bounds;

	[HideInInspector]
	public LevelUnitSpawner[] roomUnitSpawners;
	public BezierSpline cameraSpline;

	[HideInInspector]
	public Vector3[] prebakedNavMeshVerts;
	[HideInInspector]
	public int[] prebakedNavMeshTris;
	public Mesh prebakedNavmesh;

	/// <summary>
	/// The default ~0 selects every layer; the 32 penalties, one per navmesh tag, are copied onto
	/// the Seeker of each matching unit that enters.
	/// </summary>
	public LayerMask navAreaPenaltiesMask = ~0;
	public int[] navAreaPenalties = new int[32];

	[HideInInspector]
	public ApprovalData approvalData;

	[Serializable]
	public class ApprovalData : ISerializationCallbackReceiver
	{
		public static readonly List<string> requiredApprovals = new List<string>()
		{
			"reviewer.one",
			"reviewer.two",
			"reviewer.three"
		};

		public Dictionary<string, DateTime> approvals = new Dictionary<string, DateTime>();

		public string[] approvalKeys = new string[0];
		public long[] approvalValues = new long[0];

		public long lastModifiedTime;
		public string rejectionReason;
		public ApprovalStatus status;

		public string[] resultKeys = new string[0];
		public bool[] resultValues = new bool[0];

		public Dictionary<string, bool> testResults = new Dictionary<string, bool>();

		/// <summary>
		/// True only when every required approver has a timestamp no older than lastModifiedTime,
		/// at least one test exists and all tests passed, and the status is Approved, the one value
		/// not rejected by the switch.
		/// </summary>
		public bool isApproved
		{
			get
			{
				for (int i = 0; i < requiredApprovals.Count; i++)
				{
					// Any approval older than the last modification voids the whole approval. A
					// required approver who is missing from the dictionary blocks it as well.
					if (!approvals.ContainsKey (requiredApprovals[i]) || approvals[requiredApprovals[i]] < DateTime.FromBinary (lastModifiedTime))
						return false;
				}

				if (testResults.Count == 0)
					return false;

				foreach (var test in testResults)
				{
					if (!test.Value)
						return false;
				}

				switch (status)
				{
					case ApprovalStatus.NotReadyForApproval:
					case ApprovalStatus.AwaitingApproval:
					case ApprovalStatus.Rejected:
						return false;
					default:
						return true;
				}
			}
		}

		public bool passedAllTests
		{
			get
			{
				if (testResults.Count == 0)
					return false;

				foreach (var test in testResults)
				{
					if (!test.Value)
						return false;
				}

				return true;
			}
		}

		public enum ApprovalStatus
		{
			NotReadyForApproval,
			AwaitingApproval,
			Approved,
			Rejected
		}

		public void OnBeforeSerialize()
		{
		}
		
		public void OnAfterDeserialize()
		{
		}

		/// <summary>
		/// Removing before adding overwrites an existing key instead of throwing on a duplicate.
		/// </summary>
		public void SetTestResult(string key, bool result)
		{
			testResults.Remove(key);
			testResults.Add(key, result);
		}

		public bool PassedTest(string key)
		{
			// An unknown key counts as not passed.
			return testResults.ContainsKey(key) && testResults[key];
		}

		#region Approval Methods
		/// <summary>
		/// modifiedDate must be in DateTime.ToBinary form because isApproved decodes it with
		/// FromBinary. For example, if A approved at t1 and B later approves with a modified date
		/// t2 &gt; t1, A's stamp becomes older than lastModifiedTime and isApproved turns false
		/// until A approves again.
		/// </summary>
		public void Approve(string user, long modifiedDate)
		{
			lastModifiedTime = modifiedDate;
			approvals.AddOrUpdate(user, DateTime.UtcNow);
		}
		#endregion
	}

	protected int currentPlayers;
	protected NavmeshCut mNavmeshBlocker;

	[HideInInspector]
	public List<Bounds> rendererBounds
	{
		get
		{
			return allBounds;
		}
	}
	protected List<Renderer> ignoreRenderers = new List<Renderer>();
	protected List<Bounds> allBounds = new List<Bounds> ();

	private OnGUIModularDebugger.Module debugModule;

	protected virtual void Awake()
	{
		// The NetView is added before RecacheComponents so that the cached component set includes
		// it.
		gameObject.GetOrAdd<NetView>();
		RecacheComponents();

		CalculateBounds();

		if (mCollider)
		{
			// Forcing the collider into a trigger is what lets OnTriggerEnter detect units and
			// activate the room.
			mCollider.isTrigger = true;
		}
		else
		{
			GLog.LogWarningFormat(this, GLogCategory.LEVEL, "No trigger collider is attached to room {0}. There needs to be one to activate the room.", this);
		}

		// Random.Range with ints excludes the upper bound, so any entry can be chosen; the choice
		// is made once per instance.
		if (objectiveTexts != null && objectiveTexts.Length > 0)
			chosenObjectiveText = objectiveTexts[UnityEngine.Random.Range(0, objectiveTexts.Length)];
		else
			chosenObjectiveText = Localization.Keys.EMPTY_SPACE;

		Game.Subscribe(GameEvent.LevelInitialized, OnLevelInitialized, this);

		roomUnitSpawners = GetComponentsInChildren<LevelUnitSpawner>();
		var meshes = GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < meshes.Length; i++)
		{
			// Disabled renderers are remembered in ignoreRenderers; CalculateBounds skips them as
			// well.
			meshes[i].gameObject.isStatic = false;
			if (!meshes[i].enabled)
				ignoreRenderers.Add(meshes[i]);
		}

		// Both scan events rerun OnPostNavmeshScan, which builds the camera spline and win
		// position only when they are missing.
		AstarPath.OnGraphsUpdated += OnPostNavmeshScan;
		AstarPath.OnLatePostScan += OnPostNavmeshScan;

		if (prebakedNavmesh == null && prebakedNavMeshVerts != null && prebakedNavMeshVerts.Length > 0)
		{
			prebakedNavmesh = GeneratePrebakedMesh();
		}

		if (prebakedNavmesh)
		{
			RecastMeshObj[] navmeshBlockers = GetComponentsInChildren<RecastMeshObj>();
			for (int i = 0; i < navmeshBlockers.Length; i++)
			{
				// With a prebaked mesh present, RecastMeshObj components with an area of zero or
				// less are removed.
				if (navmeshBlockers[i].area <= 0)
					Destroy(navmeshBlockers[i]);
			}

			// The prebaked mesh gets a MeshCollider on a child object in the obstacle layer.
			GameObject navmeshObject = new GameObject ("PrebakedNavmesh");
			navmeshObject.layer = (int)Server.LayerType.ObstacleLayer;
			navmeshObject.AddComponent<MeshFilter>().sharedMesh = prebakedNavmesh;
			navmeshObject.AddComponent<MeshCollider>();
			navmeshObject.transform.SetParent(mTransform);
		}

		CreateMeshColliders();

		// The last connector flagged isEntrance becomes the entrance and the last unflagged one
		// becomes the exit. If nothing is flagged, the fallback picks the last connector that is
		// not the exit; with three unflagged connectors, the exit is the third and the entrance
		// the second.
		RoomConnector[] exits = GetExits();
		for (int k = 0; k < exits.Length; k++)
		{
			if (exits[k].isEntrance)
				entrance = exits[k];
			else
				exit = exits[k];
		}
		if (entrance == null)
		{
			for (int k = 0; k < exits.Length; k++)
			{
				if (exits[k] != exit)
					entrance = exits[k];
			}
		}
		
		// Each local entry stops any running setup coroutine before starting a new one, so only
		// one runs at a time.
		OnLocalPlayerEnter.AddListener(() => 
		{
			if (roomSetupRoutine != null)
				StopCoroutine(roomSetupRoutine);

			roomSetupRoutine = StartCoroutine(SetupRoomsForLocalClient());
		});

		remainingObjectives = totalObjectives;

		allRooms.Add(this);
	}

	protected virtual void OnDestroy()
	{
		// Clearing the statics keeps other rooms from deactivating or referencing a destroyed
		// room.
		allRooms.Remove (this);

		if (activatedRoom == this)
			activatedRoom = null;
		if (nextActivatedRoom == this)
			nextActivatedRoom = null;

		AstarPath.OnGraphsUpdated -= OnPostNavmeshScan;
		AstarPath.OnLatePostScan -= OnPostNavmeshScan;

		Game.UnsubscribeAll (this);
		OnGUIModularDebugger.RemoveModule(debugModule);
	}

	protected virtual void OnApplicationQuit()
	{
		// The quit-mission analytics event is sent only for the room that is active when the
		// application quits.
		if (isActivated)
		{
			Game.BroadcastMessage(GameEvent.AnalyticsCustomEvent)
				.SetData(AnalyticsEvent.QuitMission)
				.SetData(SceneManager.GetActiveScene().name)
				.SetData(gameObject.name);
		}
	}

	/// <summary>
	/// Passing true destroys an existing NavmeshCut blocker.
	/// </summary>
	protected virtual void SetNavmeshEnabled (bool onOff, bool seperateObject = false)
	{
		if (!onOff && mNavmeshBlocker == null)
		{
			GameObject navmeshObject = mGameObject;
			if (seperateObject)
			{
				navmeshObject = new GameObject (name);
				navmeshObject.transform.position = mTransform.position;
			}
		}
		else if (onOff && mNavmeshBlocker)
			Destroy(mNavmeshBlocker);
	}

	protected virtual void OnLevelInitialized(GameMessage msg)
	{
		gameObject.GetOrAdd<NetView>();
		RecacheComponents();

		// Only the host sends the activation RPC for the start room; every client applies the
		// start room's light probes.
		if (isStart)
		{
			if (Game.isHost)
				RPC(NetRPCMethod.Activate_Room);

			var lightmaps = GetComponentInChildren<ApplyLightmap>();
			if (lightmaps)
				LightmapSettings.lightProbes = lightmaps.lightProbes;
		}
	}

	protected virtual void OnPostNavmeshScan(AstarPath script)
	{
		// Start falls back from the entrance, to the exit, to the first entrance-flagged
		// connector, to the first connector, and finally to the room origin; end mirrors this from
		// the exit side, preferring the second connector.
		Vector3 start = mTransform.position, end = mTransform.position;
		var exits = GetExits();
		if (entrance)
		{
			start = entrance.mTransform.position;
		}
		else if (exit)
		{
			start = exit.mTransform.position;
		}
		else
		{
			bool foundExit = false;
			for (int i = 0; i < exits.Length; i++)
			{
				if (exits[i].isEntrance)
				{
					start = exits[i].mTransform.position;
					foundExit = true;
					break;
				}
			}
			if (!foundExit && exits.Length > 0)
			{
				start = exits[0].transform.position;
			}
		}
		if (exit)
		{
			end = exit.mTransform.position;
		}
		else if (entrance)
		{
			end = entrance.mTransform.position;
		}
		else
		{
			bool foundEntrance = false;
			for (int i = 0; i < exits.Length; i++)
			{
				if (!exits[i].isEntrance)
				{
					end = exits[i].mTransform.position;
					foundEntrance = true;
					break;
				}
			}
			if (!foundEntrance)
			{
				if (exits.Length > 1)
					end = exits[1].transform.position;
				else if (exits.Length > 0)
					end = exits[0].transform.position;
			}
		}
		var difference = Vector3.zero;
		// With only one connector, the missing endpoint is placed 5 units behind that connector's
		// forward. For example, an exit at (0,0,10) facing +z gives a start of (0,0,5).
		if (entrance == null && exit)
		{
			difference = -exit.mTransform.forward;
			start = exit.mTransform.position + difference * 5;
		}
		else if (entrance && exit == null)
		{
			difference = -entrance.mTransform.forward;
			end = entrance.mTransform.position + difference * 5;
		}
		else
			difference = (end - start).normalized;

		// A spline is created only when none is assigned or on the object. Its end points sit at
		// start and end in local space, and the inner handles are pulled 3 units against the
		// connectors' forward, or one unit along the start-to-end direction.
		if (cameraSpline == null)
		{
			cameraSpline = GetComponent<BezierSpline>();
			if (cameraSpline == null)
			{
				cameraSpline = mGameObject.AddComponent<BezierSpline>();
				cameraSpline.Reset();
				cameraSpline.SetControlPointMode(0, BezierControlPointMode.Free);
				cameraSpline.SetControlPointMode(1, BezierControlPointMode.Free);
				cameraSpline.SetControlPointMode(2, BezierControlPointMode.Free);
				cameraSpline.SetControlPointMode(3, BezierControlPointMode.Free);
				cameraSpline.SetControlPoint(0, mTransform.InverseTransformPoint(start));
				cameraSpline.SetControlPoint(3, mTransform.InverseTransformPoint(end));
				if (entrance)
				{
					cameraSpline.SetControlPoint(1, mTransform.InverseTransformPoint(start - entrance.mTransform.forward * 3));
				}
				else
				{
					cameraSpline.SetControlPoint(1, mTransform.InverseTransformPoint(start + difference));
				}
				if (exit)
				{
					cameraSpline.SetControlPoint(2, mTransform.InverseTransformPoint(end - exit.mTransform.forward * 3));
				}
				else
				{
					cameraSpline.SetControlPoint(2, mTransform.InverseTransformPoint(end - difference));
				}
			}
		}

		if (isEnd)
		{
			var destination = GameObject.FindWithTag("WinAnimationPosition");
			if (!destination)
			{
				destination = new GameObject("WinAnimationPosition");
				destination.transform.SetParent(mTransform);
				destination.transform.position = World.ClosestPointOnNavmesh(bounds.center);
				var directions = new[]{
					Vector3.forward,
					Vector3.back,
					Vector3.left,
					Vector3.right};

				// From 2 units up, each horizontal raycast of 3 units that hits the map layer
				// pushes the point away by the hit distance. A wall 1 unit to the left moves it 1
				// unit right before it is snapped back onto the navmesh.
				for (int i = 0; i < directions.Length; i++)
				{
					var startPos = destination.transform.position + Vector3.up * 2;
					RaycastHit hit;
					if (Physics.Raycast (startPos, directions[i], out hit, 3, 1 << (int)Server.LayerType.MapLayer))
					{
						var difference2 = startPos - hit.point;
						difference2.y = 0;
						destination.transform.position += difference2;
					}
				}

				destination.transform.position = World.ClosestPointOnNavmesh(destination.transform.position);
			}
		}
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
		var unit = other.GetComponent<GameUnit>();

		// Per-unit entry work runs once: the local player's enter event and light probes, seeker
		// penalties, room assignment and, for NPCs, a death listener.
		if (unit && !unitsInside.Contains(unit))
		{
			if (unit.isMine)
			{
				OnLocalPlayerEnter.Invoke();

				var lightmaps = GetComponentInChildren<ApplyLightmap>();
				if (lightmaps)
					LightmapSettings.lightProbes = lightmaps.lightProbes;
			}

			if (navAreaPenaltiesMask.Contains(unit.gameObject.layer))
			{
				var seeker = unit.GetComponent<Seeker>();
				if (seeker)
					seeker.tagPenalties = navAreaPenalties;
			}
			
			unitsInside.Add(unit);
			unit.room = this;

			if (unit.data.npc)
				unit.OnUnitDied.AddListener(OnUnitInsideDied);
		}

		// Host-side activation needs a non-NPC unit and an index below the active room's index.
		// With no active room, int.MaxValue lets any index through.
		if (Game.isHost)
		{
			if (isFinished || isActivated)
				return;
			
			if (unit && !unit.data.npc)
			{
				int currentRoomIndex = activatedRoom ? activatedRoom.index : int.MaxValue;
				if (index >= currentRoomIndex)
					return;
				
				RPC(NetRPCMethod.Activate_Room);
			}
		}
	}

	protected virtual void OnTriggerExit(Collider other)
	{
		var unit = other.GetComponent<GameUnit>();
		if (unit)
		{
			if (unitsInside.Contains(unit) && unit.isMine)
				OnLocalPlayerExit.Invoke();

			unitsInside.Remove(unit);
			// The !q test also matches destroyed Unity objects, so units that vanished inside the
			// trigger are dropped.
			unitsInside.RemoveWhere(q => !q); // remove all null entries.
		}
	}

	private Coroutine roomSetupRoutine;

	protected virtual IEnumerator SetupRoomsForLocalClient()
	{
		// The HUD location text comes from the network room's Name property, run through
		// Localization.
		HUD.SetLocation(Localization.GetString(NetService.room.GetProperty<string>(RoomProperty.Name)));
		yield break;
	}

	protected virtual void CleanPreviousRooms()
	{
	}

	protected virtual void CreateMeshColliders ()
	{
		var batchers = GetComponentsInChildren<PostNavmeshBatcher>();
		for (int i = 0; i < batchers.Length; i++)
		{
			// Each batched mesh gets a MeshCollider and is moved to the wall layer.
			batchers[i].OnMeshBatched += (g) =>
			{
				g.AddComponent<MeshCollider>();
				g.layer = (int)Server.LayerType.WallLayer;
			};
		}
	}

	protected virtual void OnUnitInsideDied(GameUnit unit)
	{
		unitsInside.Remove(unit);
	}

	public virtual void CalculateBounds()
	{
		var renderers = GetComponentsInChildren<MeshRenderer>();
		// Starting from a zero-size box at the room position keeps the origin inside the bounds
		// even when no renderer qualifies.
		Bounds total = new Bounds(mTransform.position, Vector3.zero);
		allBounds.Clear();

		var dynamics = mTransform.Search("dynamic");
		if (!dynamics)
			dynamics = mTransform.Search("Dynamic");

		for (int j = 0; j < renderers.Length; j++)
		{
			if (renderers[j].enabled)
			{
				// Renderers with a Spinner, or parented directly under a child named "dynamic" or
				// "Dynamic", are left out.
				if (renderers[j].GetComponent<Spinner>() || renderers[j].transform.parent == dynamics)
					continue;

				var nextBounds = renderers[j].bounds;
				// Renderers whose centre lies more than 100 units above or below the room origin
				// are excluded; a centre at y=130 for a room at y=20 is skipped.
				if (Mathf.Abs(nextBounds.center.y - mTransform.position.y) > 100)
					continue;

				allBounds.Add(nextBounds);
				total.Encapsulate(nextBounds);
			}
		}

		bounds = total;
	}

	public virtual void AddObjectiveCounter(int amount)
	{
		// amount may be negative to count objectives down. With a total of 5 and an amount of -1
		// from 5, the counter shows "4 / 5" unless the objective text contains {0}; in that case
		// the count goes into the text and the counter is cleared.
		remainingObjectives += amount;

		var str = Localization.GetString(chosenObjectiveText);
		bool containsCounters = str.Contains("{0}");

		if (containsCounters)
		{
			HUD.SetObjectiveCounter(string.Empty);
			HUD.SetObjective(chosenObjectiveText, false, remainingObjectives);
		}
		else
		{
			if (totalObjectives > 0)
			{
				HUD.SetObjectiveCounter(string.Format("{0} / {1}", remainingObjectives, totalObjectives));
			}
			else
			{
				HUD.SetObjectiveCounter(string.Empty);
			}
		}
	}

	public virtual void PopulateExits()
	{
		// GetComponentsInChildren skips inactive objects by default, so the room is activated
		// before the connectors are collected.
		gameObject.SetActive(true);
		exits = GetComponentsInChildren<RoomConnector>();
	}

	public virtual RoomConnector[] GetExits()
	{
		// The exits array is filled lazily, and destroyed entries are stripped; the array is
		// reassigned only when something was removed.
		if (exits == null || exits.Length == 0)
		{
			PopulateExits();
		}

		var returnValue = exits.ToPooledList();
		if (returnValue.RemoveAll(q => q == null) > 0)
		{
			exits = returnValue.ToArray();
		}

		returnValue.ReturnToPool(false);

		return exits;
	}

	public virtual bool IsMoveLocationSafe(Vector3 position)
	{
		return true;
	}

	public virtual PooledList<GameUnit> GetTargets(Team targetTeam)
	{
		// The returned list comes from PooledList.Get and holds only targetable units of the
		// requested team.
		var returnValue = PooledList<GameUnit>.Get();
		foreach (var uk in unitsInside)
		{
			if (uk.team == targetTeam && uk.isTargetable)
				returnValue.Add(uk);
		}

		return returnValue;
	}

	public virtual Quaternion GetCameraRotationAngle(float time)
	{
		// Without a spline the camera looks from the exit toward the entrance.
		if (cameraSpline == null)
			return Quaternion.LookRotation(entrance.mTransform.position - exit.mTransform.position);

		// The walk begins at the lowest-index room and moves toward higher indices. At each room
		// it takes whichever of the two sideways directions is closer to the previous one, so the
		// view does not flip 180 degrees between rooms. With a previous angle of 10°, candidates
		// at 30° and 210° give 30°, not inverted.
		var lastRoom = allRooms[allRooms.Count - 1];

		var vel = lastRoom.cameraSpline.GetVelocity(0);
		var up = Vector3.Cross(vel, Vector3.up);
		if (lastRoom.invertCamera)
			up = -up;
		var lastAngle = Quaternion.LookRotation(up);
		if (lastRoom == this)
			return lastAngle;

		for (int i = allRooms.Count - 2; i >= 0; i--)
		{
			var current = allRooms[i];

			if (current.isStart)
				vel = current.cameraSpline.GetVelocity(0);
			else
				vel = current.exit.mTransform.position - current.entrance.mTransform.position;

			up = Vector3.Cross(vel, Vector3.up);

			var angles = new[] { 
				Quaternion.LookRotation(up),
				Quaternion.LookRotation(-up) };
			
			var angle0Delta = Quaternion.Angle(lastAngle, angles[0]);
			var angle1Delta = Quaternion.Angle(lastAngle, angles[1]);

			bool inverted = false;
			if (angle0Delta < angle1Delta)
				lastAngle = angles[0];
			else
			{
				lastAngle = angles[1];
				inverted = true;
			}

			if (current == this)
			{
				vel = current.cameraSpline.GetVelocity(time);
				up = Vector3.Cross(vel, Vector3.up);
				if (inverted)
					up = -up;
				return Quaternion.LookRotation(up);
			}
		}

		// Identity is reached only when this room is not in allRooms.
		return Quaternion.identity;
	}

	[NetRPC (NetRPC.NetRPCMode.LocalInstantly)]
	public virtual bool Activate()
	{
		// A room that's been deactivated can't be activated again
		if (isFinished || isActivated)
			return false;

		if (activatedRoom && activatedRoom != this)
			activatedRoom.RPC(NetRPCMethod.Deactivate_Room);

		isActivated = true;
		activatedRoom = this;
		OnRoomActivated.Invoke();
		nextActivatedRoom = nextRoom;
		SetNavmeshEnabled(true);
		if (nextActivatedRoom)
		{
			nextActivatedRoom.SetNavmeshEnabled(true);
		}

		Game.BroadcastMessage(GameEvent.RoomActivated)
			.SetData(this);

		CleanPreviousRooms();

		HUD.SetObjective(chosenObjectiveText);
		AddObjectiveCounter(0);

		// The debug panel entry is keyed by instance ID and removed again in Deactivate and
		// OnDestroy.
		debugModule = OnGUIModularDebugger.AddModule("Room Info: " + GetInstanceID(), DrawDebugInfo);

		return true;
	}

	[NetRPC (NetRPC.NetRPCMode.LocalInstantly)]
	public virtual void Deactivate()
	{
		if (!isActivated)
			return;

		isActivated = false;
		// Setting isFinished is what makes Activate refuse this room afterwards.
		isFinished = true;
		OnRoomDeactivated.Invoke();

		if (activatedRoom == this)
			activatedRoom = null;

		Game.BroadcastMessage(GameEvent.RoomDeactivated)
			.SetData(this);

		OnGUIModularDebugger.RemoveModule(debugModule);
	}

	[NetRPC (NetRPC.NetRPCMode.LocalInstantly)]
	protected virtual void SetNextRoom(int viewID)
	{
		// Links both directions so the other room's previousRoom matches this room's nextRoom.
		var next = NetView.Find (viewID).GetComponent<Room> ();
		next.previousRoom = this;
		nextRoom = next;
	}
	[NetRPC (NetRPC.NetRPCMode.LocalInstantly)]
	protected virtual void SetPreviousRoom(int viewID)
	{
		var prev = NetView.Find (viewID).GetComponent<Room>();
		// A null result leaves only this side linked, with previousRoom set to null.
		if (prev != null)
			prev.nextRoom = this;
		previousRoom = prev;
	}
	[NetRPC (NetRPC.NetRPCMode.LocalInstantly)]
	protected virtual void SetupComplete(Vector3 position, Quaternion rotation, bool isStart, bool isEnd, int index, int totalRooms)
	{
		this.isStart = isStart;
		this.isEnd = isEnd;
		this.index = index;

		var levelGen = ModularWorldGenerator.Instance;
		if (levelGen)
		{
			// generatedRooms is kept free of duplicates and sorted by ascending index, while
			// allRooms is sorted descending further down.
			if (!levelGen.generatedRooms.Contains(this))
				levelGen.generatedRooms.Add(this);

			mTransform.parent = levelGen.transform;
			
			levelGen.generatedRooms.Sort((x,y) => { return x.index - y.index; });
		}

		mTransform.position = position;
		mTransform.rotation = rotation;
		mGameObject.layer = LayerMasks.Room;
		// Only the start room is passed true here, which removes its navmesh blocker.
		SetNavmeshEnabled(isStart);

		if (isStart)
		{
			if (entrance)
			{
				// set level spawn position if it is the start room
				LevelManager.SpawnPosition = entrance.transform.position;
			}
			else
			{
				LevelManager.SpawnPosition = mTransform.position;
			}
		}
		
		NetService.room.usedRooms.Add(name);

		CalculateBounds();
		allRooms.Sort ((x, y) => { return y.index.CompareTo(x.index); });

		isSetup = true;

		// Generation counts as complete once the number of rooms set up reaches the totalRooms
		// sent by the RPC.
		if (levelGen && levelGen.generatedRooms.Count >= totalRooms)
		{
			levelGen.generationComplete = true;
		}

		GLog.LogFormat(this, GLogCategory.LEVEL, "Setup Complete for room {0}: {1} {2} start {3} end {4} index {5}", this, position, rotation, isStart, isEnd, index);
	}

	protected virtual void OnDrawGizmosSelected()
	{
		if (prebakedNavMeshVerts != null && prebakedNavMeshVerts.Length > 0 || prebakedNavmesh != null)
		{
			if (prebakedNavmesh == null)
			{
				// HideAndDontSave keeps the preview mesh out of the saved scene.
				prebakedNavmesh = new Mesh();
				prebakedNavmesh.vertices = prebakedNavMeshVerts;
				prebakedNavmesh.triangles = prebakedNavMeshTris;
				prebakedNavmesh.RecalculateBounds();
				prebakedNavmesh.RecalculateNormals();
				prebakedNavmesh.Optimize();
				prebakedNavmesh.hideFlags = HideFlags.HideAndDontSave;
			}

			Gizmos.DrawMesh(prebakedNavmesh, mTransform.position, mTransform.rotation);
		}
	}

	protected virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	protected virtual void DrawDebugInfo(StringBuilder sb)
	{
		// Only the active room writes debug lines, listing every room whose set contains the
		// selected unit.
		if (activatedRoom == this)
		{
			sb.AppendLine(string.Format("Activated Room: {0}", activatedRoom.transform.name));

			if (GameUnit.selectedUnit)
			{
				for (int i = 0; i < allRooms.Count; i++)
				{
					if (allRooms[i].unitsInside.Contains(GameUnit.selectedUnit))
					{
						sb.AppendLine(string.Format("Local Unit Room: {0}", allRooms[i].transform.name));
					}
				}
			}
		}
	}

	[ContextMenu("Prebake Navigation Mesh")]
	private void PrebakeNavigationMesh()
	{
	}

	protected virtual void CacheAstarData()
	{
	}

	protected virtual Mesh GeneratePrebakedMesh()
	{
		// Returns null when there are no vertices; prebakedNavMeshTris must index into
		// prebakedNavMeshVerts.
		if (prebakedNavMeshVerts.Length > 0)
		{
			var mesh = new Mesh();
			mesh.name = mGameObject.name + "_prebakedMesh";
			mesh.vertices = prebakedNavMeshVerts;
			mesh.triangles = prebakedNavMeshTris;
			mesh.RecalculateBounds();
			mesh.RecalculateNormals();
			mesh.Optimize();
			return mesh;
		}

		return null;
	}
}
