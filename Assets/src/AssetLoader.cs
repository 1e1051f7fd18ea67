/*
 * Loads game assets from Resources, either at once or through one persistent coroutine that
 * handles a pending scene load and then at most one queued asset per loop, and spawns networked
 * units with their skins. The static LoadAsync and LoadLevel calls build AssetRequest objects with
 * ids from a shared counter. LoadAsync queues its request, while LoadLevel fills a single
 * pending-level slot. ExecuteQueue, started in Start, runs each request's callback before marking
 * it done. Unit prefab and skin paths come from an asset map that is deserialized from a JSON text
 * asset on enable.
 */
using UnityEngine;
using System.Collections;
using System;
using TorlaNex.RocketBoy.Contracts;
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections.Generic;

public class AssetLoader : MonoBehaviour
{
	public const string AssetMapName = "AssetMap";
	public const string PATH_ABILITY_VFX = "AbilityVisualEffects/AbilityVFX_{0}";
	public const string PATH_CRATES = "Miscellaneous/ItemCrates/Crate_{0}";
	public const string PATH_SHIP_PREFABS = "Miscellaneous/Ships/Ship_{0}";
	public const string PATH_SHIPVFX_PREFABS = "Miscellaneous/Ships/Effects/ShipVFX_{0}";
	public const string PATH_BACKPACK_PREFABS = "PETS/PET_{0}";

	public delegate void AssetLoadCallback(AssetRequest request);

	/// <summary>
	/// Static, so requests can be queued before any instance exists. They are processed only once
	/// an AssetLoader has started.
	/// </summary>
	private static Queue<AssetRequest> assetQueue = new Queue<AssetRequest>();
	/// <summary>
	/// Shared by LoadAsync and LoadLevel, so ids rise across both kinds of request.
	/// </summary>
	static uint mRequestID = 0;
	static AssetLoader mInstance;
	static bool mInitialized = false;
	public static AssetMap GameAssetMap { get; private set; }
	/// <summary>
	/// Only one level can be pending, and a newer LoadLevel call overwrites an unstarted one.
	/// </summary>
	static AssetRequest nextLevel = null;

	public static AssetLoader Instance
	{
		get
		{
			// Unity's object truth test is false for a destroyed component too, so a fresh
			// GameObject replaces it.
			if (!mInstance)
			{
				GameObject gObj = new GameObject("AssetLoader");
				mInstance = gObj.AddComponent<AssetLoader>();
			}
			return mInstance;
		}
	}

	void OnEnable()
	{
		GameAssetMap = JsonConvert.DeserializeObject<AssetMap>(Resources.Load<TextAsset>(AssetMapName).text);
	}

	void Start()
	{
		// A duplicate destroys its own GameObject, but Destroy takes effect after the current
		// frame, so the lines below still run on it.
		if (mInstance && mInstance != this)
			Destroy(gameObject);

		StartCoroutine(ExecuteQueue());
		DontDestroyOnLoad(gameObject);
		mInitialized = true;
	}

	/// <summary>
	/// Resetting the static state drops queued requests, and their callbacks never fire.
	/// </summary>
	void OnDestroy()
	{
		nextLevel = null;
		mInitialized = false;
		mRequestID = 0;
		assetQueue.Clear();
	}


	IEnumerator ExecuteQueue()
	{
		// Waits until Start sets mInitialized.
		while (!mInitialized)
		{
			yield return null;
		}

		while (true)
		{
			// for level loading
			if (nextLevel != null && !nextLevel.isDone)
			{
				// Keeps a local reference because LoadLevel may replace nextLevel during the load.
				// Clearing the slot only when it is unchanged keeps a newer request for the next
				// pass.
				AssetRequest loadingLevel = nextLevel;
				yield return StartCoroutine(LoadLevel(loadingLevel));
				if (nextLevel == loadingLevel)
					nextLevel = null;
			}
			if (assetQueue.Count > 0)
			{
				AssetRequest request = assetQueue.Dequeue();
				yield return StartCoroutine(LoadAsset(request));
			}
			// Yields a frame on each pass, so at most one queued asset starts per iteration.
			yield return null;
		}
	}

	IEnumerator LoadAsset(AssetRequest request)
	{
		ResourceRequest r = Resources.LoadAsync<UnityEngine.Object>(request.assetPath);
		while (!r.isDone)
		{
			yield return null;
		}
		// Callback errors are caught on their own, so isDone is still set. An error outside the
		// callback skips isDone.
		try {
			request.loadedObject = r.asset;	
			try {
				if (request.callback != null)
				{
					request.callback(request);
				}
			}
			catch (Exception e)
			{
				Console.LogException(e);
			}
			request.isDone = true;
		}
		catch (Exception e)
		{
			GLog.LogError(GLogCategory.ASSETLOADER, "Error spawning: " + request.assetPath);
			Console.LogException(e);
		}
	}

	IEnumerator LoadLevel(AssetRequest request)
	{
		// The elapsed time is read after the callback runs, so the reported timing includes the
		// callback.
		System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
		yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(request.assetPath);
		if (request.callback != null)
		{
			request.callback(request);
		}
		request.isDone = true;
		Game.BroadcastMessage(GameEvent.GameAnalytics)
			.SetData(AnalyticsEvent.Timing)
			.SetData("Load Level")
			.SetData(request.assetPath)
			.SetData((int)sw.ElapsedMilliseconds);
		GLog.LogFormat(GLogCategory.ASSETLOADER, "Level loading of {0} took {1}ms", request.assetPath, sw.ElapsedMilliseconds);
		yield break;
	}

	public static AssetRequest LoadAsync(string assetPath, AssetLoadCallback onEntityLoaded)
	{
		// At uint.MaxValue the counter resets to 0 and is then incremented, so the next id is 1
		// and 0 is never issued.
		if (mRequestID == uint.MaxValue)
			mRequestID = 0;
		
		mRequestID++;
		AssetRequest request = new AssetRequest()
		{
			assetPath = assetPath,
			callback = onEntityLoaded,
			requestid = mRequestID
		};

		assetQueue.Enqueue(request);
		return request;
	}


	public static T Load<T> (string assetPath) where T: UnityEngine.Object
	{
		try
		{
			return Resources.Load<T>(assetPath);
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.ASSETLOADER, e);
			return null;
		}
	}

	public static string LoadUnitPrefabPath(int unit, int rank = 0)
	{
		try
		{
			// Any failure, such as a missing key or an unloaded map, is logged and returns null.
			int shiftedID = AssetMap.GetCombinedID(unit, rank);
			return GameAssetMap.ranks[shiftedID];
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.ASSETLOADER, e);
			return null;
		}
	}

	public static GameObject LoadUnitPrefab(int unit, int rank = 0)
	{
		try
		{
			int shiftedID = AssetMap.GetCombinedID(unit, rank);
			string pathToResources = GameAssetMap.ranks[shiftedID];
			return Resources.Load<GameObject>(pathToResources);
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.ASSETLOADER, e);
			return null;
		}
	}

	public static GameObject LoadUnitSkin (int unit, int skin = 0)
	{
		try
		{
			int shiftedID = AssetMap.GetCombinedID(unit, skin);
			string pathToResources = GameAssetMap.skins[shiftedID];
			return Resources.Load<GameObject>(pathToResources);
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.ASSETLOADER, e);
			return null;
		}
	}

	public static ResourceRequest LoadUnitSkinAsync(int unit, int skin = 0)
	{
		try
		{
			int shiftedID = AssetMap.GetCombinedID(unit, skin);
			string pathToResources = GameAssetMap.skins[shiftedID];
			return Resources.LoadAsync<GameObject>(pathToResources);
		}
		catch (Exception e)
		{
			GLog.LogException(GLogCategory.ASSETLOADER, e);
			return null;
		}
	}

	public static GameUnit SpawnUnit(Guid owner, int unit, Vector3 position, int level = 1, int skin = 0, Quaternion? rotation = null, params object[] additionalData)
	{
		// Always uses rank 0. Level and skin travel only in the instantiation data.
		string pathToResources = LoadUnitPrefabPath(unit);
		GameObject myObj = null;

		// The layout is index 0 level, 1 skin, 2 owner, then the extras; SpawnUnitSkin reads index
		// 1. With two extras, len is 3 + 2 = 5.
		int len = 3 + (additionalData != null ? additionalData.Length : 0);
		object[] finalData = new object[len];
		finalData[0] = level;
		finalData[1] = skin;
		finalData[2] = owner;
		if (additionalData != null)
		{
			for (int i = 0; i < additionalData.Length; i++)
			{
				finalData[i + 3] = additionalData[i];
			}
		}

		myObj = NetService.Instantiate(pathToResources, position, rotation ?? Quaternion.identity, true, finalData);
		GameUnit myGameUnit = myObj.GetComponent<GameUnit>();

		NetRoomPlayerData rPlayer;
		// Falls back to the local client when not in a room or when the owner is not among the
		// room's players.
		if (NetService.inRoom && NetService.room.playerData.TryGetValue(owner, out rPlayer))
		{
			myGameUnit.owningPlayer = rPlayer;
		}
		else
		{
			myGameUnit.owningPlayer = NetService.localClient;
		}

		return myGameUnit;
	}

	public static GameObject SpawnUnitSkin(GameUnit parent)
	{
		if (!parent || !parent.mNetworkView || parent.mNetworkView.instantiationData == null)
		{
			GLog.LogWarning(GLogCategory.GAMEUNIT, "No skin data for: " + parent, parent);
			return null;
		}
		// Unboxes the skin int that SpawnUnit stored at index 1.
		int skinID = (int)parent.mNetworkView.instantiationData[1];
		GameObject skin = LoadUnitSkin(parent.dataID, skinID);
		GameObject myObj = Recycler.Instantiate(skin, parent.mTransform.position, parent.mTransform.rotation);
		myObj.SetActive(true);
		// Parents the skin, then resets its local pose so it sits at the parent's origin.
		myObj.transform.SetParent(parent.mTransform);
		myObj.transform.localPosition = Vector3.zero;
		myObj.transform.localRotation = Quaternion.identity;
		return myObj;
	}

	public static AssetRequest LoadLevel(string level, AssetLoadCallback onLevelLoaded)
	{
		GLog.Log(GLogCategory.ASSETLOADER, "Level load requested: " + level);

		if (mRequestID == uint.MaxValue)
			mRequestID = 0;

		mRequestID++;
		AssetRequest request = new AssetRequest()
		{
			assetPath = level,
			callback = onLevelLoaded,
			requestid = mRequestID
		};

		// Nothing is queued here; ExecuteQueue picks up the slot on its next pass.
		nextLevel = request;
		return request;
	}

	public static bool IsLevelLoading(string level)
	{
		// True only while the slot holds this level. After ExecuteQueue clears the slot, this
		// returns false.
		if (nextLevel != null && nextLevel.assetPath == level)
			return true;

		return false; 
	}


	public class AssetRequest
	{
		public string assetPath;
		public bool isDone;
		public uint requestid;


		public AssetLoadCallback callback;
		public UnityEngine.Object loadedObject;
		public bool useRecycler;

		public int assetid { get { return assetPath.GetHashCode(); } }
		public GameObject loadedGameObject { get { return (GameObject)loadedObject; } }
		public T Get<T>() where T : UnityEngine.Object
		{
			if (loadedObject)
			{
				// This is a direct cast, so a loaded asset of another type throws
				// InvalidCastException.
				return (T)loadedObject;
			}
			return (T)(System.Object)loadedGameObject;
		}
	}
}
