using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using System.Collections.Generic;
using System;

/// <summary>
/// Network view attached to an object so that it can be synced over the network
/// </summary>
public class NetView : CachedMonoBehaviour, ISerializationCallbackReceiver
{
	/// <summary>
	/// Holds all the network views
	/// </summary>
	private static Dictionary<int, NetView> allViews = new Dictionary<int, NetView>();

	/// <summary>
	/// The dictionary indexer throws if newHost is not in the room's player data.
	/// </summary>
	public static void MigrateHost(Guid newHost, bool isLoopback = false)
	{
		var newHostPlayer = NetService.room.playerData[newHost];
		foreach (var netView in allViews)
		{
			if (netView.Value == null)
				continue;
			// A view owned by a bot keeps its owner unless isLoopback is true. Views with no owner
			// always move to the new host.
			if (isLoopback || netView.Value.owner == null || !netView.Value.owner.GetProperty<bool>(PlayerProperty.IsBot))
				netView.Value.SetOwner(newHostPlayer);
		}
	}

    /// <summary>
    /// Returns the NetView component given the viewId
    /// </summary>
    /// <param name="viewId">The NetView ID to find</param>
    /// <returns>The NetView with this id, or null</returns>
    public static NetView Find(int viewId)
    {
        NetView foundNetView = null;
        // TryGetValue leaves foundNetView null when the id is not registered.
        NetView.allViews.TryGetValue(viewId, out foundNetView);

        return foundNetView;
    }

	/// <summary>
	/// Represents the class we will store states updaters in, so they will
	/// be updated upon an interval
	/// </summary>
	private class StateUpdaterBase
	{
		/// <summary>
		/// The key
		/// </summary>
		public string keyString;
		/// <summary>
		/// Incoming updates are matched by this hash in UpdateState, not by keyString.
		/// </summary>
		public int keyHash;

		/// <summary>
		/// How fast this state will be updated over the network
		/// </summary>
		public float tickRate;

		/// <summary>
		/// When this state will be updated again
		/// </summary>
		public float nextTickUpdate;

		/// <summary>
		/// The getter callback
		/// </summary>
		public Func<object> getter;

		/// <summary>
		/// The setter callback
		/// </summary>
		public Action<object> setter;

		/// <summary>
		/// The previous state, so we can keep track of when the state changes
		/// </summary>
		public object previousState;

		/// <summary>
		/// The comparer so we can implement our own comparison when the objects
		/// are not blittable type
		/// </summary>
		public Func<object, object, bool> comparer;

		/// <summary>
		/// Callback invoked after this state has been sent
		/// </summary>
		public Action onStateSent;

		/// <summary>
		/// Is this state updater enabled?
		/// </summary>
		public bool enabled = true;
	}

	/// <summary>
	/// Represents the class we will store states updaters in, so they will
	/// be updated upon an interval
	/// </summary>
	/// <typeparam name="T">The type of the State</typeparam>
	private class StateUpdaterInfo<T> : StateUpdaterBase
	{ }

	/// <summary>
	/// The owner changed event and its unityevent class wrapper
	/// </summary>
	[System.Serializable]
	public class OwnerChangedEvent : UnityEngine.Events.UnityEvent<NetRoomPlayerData> { }

	public object[] instantiationData;

	[ReadOnly]
    /// <summary>
    /// The global id of the NetView
    /// </summary>
    public int id;

    /// <summary>
    /// The owner of this NetView
    /// </summary>
	public NetRoomPlayerData owner;

	/// <summary>
	/// Determines if Debug Informations should be shown over this GameObject
	/// </summary>
	public bool showDebugInfo = false;

	/// <summary>
	/// The rpc event is deferred by some frames so that other object can initialize itself properly
	/// example: we don't want to instantiate a bullet if the weapon is not initialized yet
	/// </summary>
	[HideInInspector]
	public int rpcWaitFrame;

    public bool isSceneNetview;

	/// <summary>
	/// Update Rate of all state
	/// </summary>
	[Range(0.1f, 5.0f)]
	public float updateRate = 0.1f;

	/// <summary>
	/// Callback for when the owner changes
	/// </summary>
	[HideInInspector]
	public OwnerChangedEvent OnOwnerChanged;

	/// <summary>
	/// Distance this object is visible from for processing states
	/// Players beyond this range will not receive state updates
	/// </summary>
	public float playerUpdateDistance = 50f;

	/// <summary>
	/// State updaters store the information for synchronization of certain objects
	/// along with options to indicate how it will be synchronized
	/// </summary>
	private PooledList<StateUpdaterBase> mStateUpdaters;

	/// <summary>
	/// A list of mock clients who will get replicated NetView messages
	/// </summary>
	private PooledList<int> mockClients;

	private bool shouldUpdate = true;

    /// <summary>
    /// Determines if I am the owner of this GameObject
    /// </summary>
    public bool isOwner
    {
		get
		{
			// With no local client (offline play) every view counts as owned.
			return NetService.localClient != null ? NetService.localClient == owner : true;//If we're in single player offline mode, return true
		}
    }

    /// <summary>
    /// Initialize the state updater list
    /// </summary>
    private void Awake()
    {
        // The list must exist before CheckOwner, because SetOwner can reach code that touches
        // state updaters.
        mStateUpdaters = PooledList<StateUpdaterBase>.Get();

        if (this.isSceneNetview)
        {
            CheckOwner();
        }
    }

    /// <summary>
    /// Register NetView
    /// </summary>
    private void Start()
    {
        // When two views share an id, the first one to reach Start stays registered.
        if (!NetView.allViews.ContainsKey(this.id))
            NetView.allViews.Add(this.id, this);
    }

    /// <summary>
    /// Calls send state update in the network handler once per tick update rate
    /// </summary>
    private void OnEnable()
    {
        // Called by method name. The repeat interval is read only here, so later changes to
        // updateRate apply after the next re-enable.
        InvokeRepeating("SendStateUpdate", 0.1f, updateRate);
		// RPCs are meant to be deferred until 3 frames after enabling, so other components can
		// finish initializing.
		rpcWaitFrame = Time.frameCount + 3;
    }

    /// <summary>
    /// Cancel the state update repeat
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke();
    }

    private void OnDestroy()
    {
        mStateUpdaters.ReturnToPool(false);
        if (mockClients != null)
        {
            mockClients.ReturnToPool(false);
        }
        // Removes whatever entry is stored under this id.
        NetView.allViews.Remove(this.id);
    }

    private bool CheckOwner()
    {
        // An unowned view falls back to the room's logic server player, if that player is present.
        if (owner == null && NetService.inRoom )
        {
            Guid logicServerId = NetService.room.GetProperty<Guid>(RoomProperty.LogicServerId);
            if (NetService.room.playerData.ContainsKey(logicServerId))
            {
                SetOwner(NetService.room.playerData[logicServerId]);
            }
        }

        if (owner == null)
        {
            return false;
        }

        return true;
    }

    [NetRPC]
    public void NetworkDestroy()
    {
        Recycler.Recycle(mGameObject, true);
    }
    /// <summary>
    /// Invokes a RPC over the network
    /// </summary>
    /// <param name="rpcMethod">RPC to invoke</param>
    /// <param name="parameters">Paramters to pass to the method</param>
    public void RPC(NetRPCMethod rpcMethod, params object[] parameters)
    {
        // A missing owner only logs a warning. The RPC is still sent.
        if (!CheckOwner())
        {
            GLog.LogWarningFormat(this, GLogCategory.Network, "There is no owner for NetView sending RPC {0}", rpcMethod);

        }
        if (NetService.Instance != null)
        {
            try
            {
                #region Local
                try
                {
                    // LocalInstantly RPCs run on this client right away, in addition to being sent
                    // over the network.
                    if (RPCInvoker.GetRPCMode(rpcMethod) == NetRPC.NetRPCMode.LocalInstantly)
                    {
                        System.Type[] types = null;
                        object[] objects = parameters;
                        if (parameters.Length > 0)
                        {
                            objects = new object[parameters.Length];
                            types = new System.Type[parameters.Length];
                            for(int i = 0; i < parameters.Length; ++i)
                            {
                                // Argument runtime types choose the cached overload. A null
                                // argument throws here, and the inner catch logs it.
                                types[i] = parameters[i].GetType();
                                objects[i] = parameters[i];
                            }
                        }

                        System.Reflection.MethodInfo targetMethod = NetService.GetCachedRPCMethod((byte)rpcMethod, types, null);

                        Type rpcClass = RPCInvoker.GetClassType(rpcMethod);
                        if (rpcClass != null)
                        {
                            var component = GetComponent(rpcClass);
                            if (component)
                            {
                                targetMethod.Invoke(component, objects);
                            }
                        }
                        else
                            GLog.LogErrorFormat(GLogCategory.Network, "Unable to find type for RPC method {0}", rpcMethod);
                    }
                }
                catch (Exception e)
                {
                    GLog.LogException(GLogCategory.Network, e);
                }
                #endregion Local

                // A null body means the RPC has no parameters.
                GenericMessageParameters body = null;
                if (parameters.Length > 0)
                {
                    body = new GenericMessageParameters(parameters);
                }

                NetService.Instance.RPC(id, (byte)rpcMethod, body);
                if (mockClients != null)
                {
                    for (int i = 0; i < mockClients.Count; i++)
                    {
                        NetService.Instance.RPC(mockClients[i], (byte)rpcMethod, body);
                    }
                }
            }
            catch (Exception e)
            {
                GLog.LogException(GLogCategory.Network, e);
            }
        }
        else if (Application.isPlaying)
            GLog.LogWarning(GLogCategory.Network, "User must be in a room to invoke RPC calls");
    }

	public void SetOwner(NetRoomPlayerData client)
	{
		owner = client;
		// GetComponentsInChildren includes this view, so it is skipped to avoid endless recursion.
		var netViews = GetComponentsInChildren<NetView>();
		for (int i = 0; i < netViews.Length; i++)
		{
            if (netViews[i] == this)
                continue;

			netViews[i].SetOwner(client);
		}

		if (OnOwnerChanged != null)
			OnOwnerChanged.Invoke(client);
	}

	/// <summary>
	/// Useful if we need to Instantiate a prefab multiple times
	/// It sets it to an unique NetId over the network, so the ids will match
	/// on same objects
	/// </summary>
	/// <param name="id">The id to set</param>
	public void SetUniqueId(int id)
	{
	    // Removing first lets Add succeed when the id is already registered.
	    NetView.allViews.Remove(id);
        this.id = id;
        NetView.allViews.Add(id, this);

        NetView[] childViews = GetComponentsInChildren<NetView>();
        for (int i = 0; i < childViews.Length; ++i)
        {
            if (childViews[i] == this)
                continue;

            // Children get id * 1000 + index. For id 5, child index 2 becomes 5002. Index 0 is
            // normally this view itself.
            int netId = (id * 1000) + i;
            childViews[i].SetUniqueId(netId);
        }
	}
	
	/// <summary>
	/// Adds a state update to the list of state updaters.
	/// This function corresponds with the state updater use.
	/// </summary>
	/// <typeparam name="T">The type of the State</typeparam>
	/// <param name="key">The state updater key</param>
	/// <param name="updateStateFunc">The getter function (i.e X, () => SaveState(Y) )</param>
	/// <param name="onStateUpdate">The setter action (i.e,  z => Load(z))</param>
	/// <param name="tickRateOverride">Allows you to force frequent updates for a state</param>
	/// <param name="comparer">Used for non-blittable object comparisons in state updates</param>
	/// <param name="onStateSent">Callback for after state is sent.</param>
	public void AddStateUpdater<T>(string key, Func<T> updateStateFunc, Action<T> onStateUpdate, float tickRateOverride = -1,
	                               Func<T, T, bool> comparer = null, Action onStateSent = null)
	{
		//First check if the updater key is already in the updater list
		for (int i = 0; i < mStateUpdaters.Count; i++)
		{
			// An existing key is kept as is. Its getter, setter and rate are not replaced.
			if (mStateUpdaters[i].keyString == key)
			{
				return;
			}
		}
		
		//First, if by some reason a state updater with this key already exists, delete it
		RemoveStateUpdater(key);
		
		// A negative override means the view's updateRate is used. Otherwise the view's updateRate
		// is the floor, so 0.05 with updateRate 0.1 becomes 0.1.
		if (tickRateOverride < 0)
		{
			tickRateOverride = updateRate;
		}
		else
		{
			tickRateOverride = Mathf.Max(tickRateOverride, updateRate);
		}
		
		StateUpdaterInfo<T> newInfo = new StateUpdaterInfo<T>() {
			getter = () => updateStateFunc.Invoke(),
			setter = (s) => onStateUpdate((T)s),
            keyString = key,
            keyHash = key.GetHashCode(),
			nextTickUpdate = 0,
			tickRate = tickRateOverride,
			onStateSent = onStateSent
		};
		
		if (comparer == null)
		{
			// The default comparer calls Equals on the new state, so the getter must not return
			// null.
			newInfo.comparer = (obj1, obj2) => { return obj1.Equals(obj2); };
		}
		else
		{
			newInfo.comparer = (obj1, obj2) => {
				// A null on either side counts as changed, so the first state (previousState is
				// null) is always sent.
				if (obj1 == null || obj2 == null)
					return false;
				return comparer((T)obj1, (T)obj2); } ;
		}
		
		//and of course add it to the list
		mStateUpdaters.Add(newInfo);
	}
	
	/// <summary>
	/// Removes the state updater
	/// </summary>
	/// <param name="key">The key of the updater</param>
	public void RemoveStateUpdater(string key)
	{
		// Iterating backward keeps RemoveAt from skipping the next element.
		for (int i = mStateUpdaters.Count - 1; i >= 0; i--)
		{
			if (mStateUpdaters[i].keyString == key)
			{
				mStateUpdaters.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Updates the state from the network update
	/// </summary>
	/// <param name="keyHash">The hash of the state updater key</param>
	/// <param name="state">The state</param>
	public void UpdateState(int keyHash, object state)
	{
		// The owner produces states and never applies received ones.
		if (isOwner)
            return;

		for (int i = 0; i < mStateUpdaters.Count; i++)
		{
			// Only the first updater with a matching hash receives the state.
			if (mStateUpdaters[i].keyHash == keyHash)
			{
				mStateUpdaters[i].setter(state);
				break;
			}
		}
	}
	
	/// <summary>
	/// Enables or disables a state updater. It is generally better to use this to turn off updates
	/// rather than delete it. There's no checks in the NetView at the moment and so this is what you might
	/// want to use to disable updates once your entity is gone.
	/// </summary>
	/// <param name="key">The updater key</param>
	/// <param name="enabled">The enabled flag to set</param>
	public void SetStateUpdateEnabled(string key, bool enabled)
	{
		for (int i = 0; i < mStateUpdaters.Count; i++)
		{
			if (mStateUpdaters[i].keyString == key)
			{
				mStateUpdaters[i].enabled = enabled;
                if (enabled)
                {
                    // send a sync update because if next state is the same as previous it won't update
                    mStateUpdaters[i].setter(mStateUpdaters[i].getter());
                    SendStateUpdate();
                }
			}
		}
	}

	public void AddMockClient(int id)
	{
    }

	/// <summary>
	/// Sends the state updates of NetView through the network
	/// </summary>
	private void SendStateUpdate()
	{
		// Only the owner sends, and only while in a room.
		if (!NetService.inRoom || !isOwner)
			return;

		// Nothing is sent unless at least one player unit is within playerUpdateDistance.
		shouldUpdate = false;
		foreach(GameUnit player in GameUnit.playerUnits)
		{
			if (player.mTransform.IsCloseTo(mTransform, playerUpdateDistance))
			{
				shouldUpdate = true;
				break;
			}
		}

		if (!shouldUpdate)
			return;

		for (int i = 0; i < mStateUpdaters.Count; i++)
		{
			var updater = mStateUpdaters[i];

			// Each updater keeps its own schedule, so a slower tick rate skips some of the
			// repeating calls.
			if (Time.time < updater.nextTickUpdate || !updater.enabled)
			{
				continue;
			}

			// The next send time is set before the change check, so an unchanged state still waits
			// a full tick before the next check.
			updater.nextTickUpdate = Time.time + updater.tickRate;
			object state = updater.getter();
			
			// Unchanged states are not sent.
			if (!updater.comparer(state, updater.previousState))
			{
				NetService.Instance.SendNetViewStateUpdate(this.id, updater.keyHash, state);
				// The sent state becomes the baseline for the next comparison.
				updater.previousState = state;
				if (updater.onStateSent != null)
				{
					updater.onStateSent();
				}
				if (mockClients != null)
				{
					for (int j = 0; j < mockClients.Count; j++)
					{
						NetService.Instance.SendNetViewStateUpdate(mockClients[j], updater.keyHash, state);
					}
				}
			}
		}
	}

	public void OnAfterDeserialize()
	{
	}

	public void OnBeforeSerialize()
	{
	}
}
